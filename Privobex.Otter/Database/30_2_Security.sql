-- Security: the tasks (shipped rows), roles made of tasks, and privileges that grant or deny a role to a user (U)
-- or group (G) of a user directory, in one environment or all.
-- Tasks_Csv (task names) and GroupNames_Csv are comma lists of names.
-- Procedure parameters carry the wrappers' names, so columns are always written with their table alias.

CREATE TABLE Tasks (
    Task_Id INT NOT NULL PRIMARY KEY,
    Task_Name VARCHAR(50) NOT NULL,
    EnvironmentScopable_Indicator CHAR(1) NOT NULL,
    CONSTRAINT UQ__Tasks__Task_Name UNIQUE (Task_Name)
);

-- One task per area of the data layer; those whose objects live in environments may be scoped to one.
INSERT INTO Tasks (Task_Id, Task_Name, EnvironmentScopable_Indicator) VALUES
    (1, 'Servers', 'Y'),
    (2, 'ServerRoles', 'N'),
    (3, 'Environments', 'N'),
    (4, 'Hosts', 'N'),
    (5, 'Credentials', 'Y'),
    (6, 'Variables', 'Y'),
    (7, 'Rafts', 'Y'),
    (8, 'Jobs', 'Y'),
    (9, 'Executions', 'Y'),
    (10, 'Users', 'N'),
    (11, 'Security', 'N'),
    (12, 'ApiKeys', 'N'),
    (13, 'Configuration', 'N');

CREATE TABLE Roles (
    Role_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Role_Name VARCHAR(50) NOT NULL,
    Role_Description LONGTEXT NULL,
    Anonymous_Indicator CHAR(1) NOT NULL DEFAULT 'N',
    CONSTRAINT UQ__Roles__Role_Name UNIQUE (Role_Name)
);

CREATE TABLE RoleTasks (
    Role_Id INT NOT NULL,
    Task_Id INT NOT NULL,
    PRIMARY KEY (Role_Id, Task_Id),
    CONSTRAINT FK__RoleTasks__Roles FOREIGN KEY (Role_Id) REFERENCES Roles (Role_Id) ON DELETE CASCADE,
    CONSTRAINT FK__RoleTasks__Tasks FOREIGN KEY (Task_Id) REFERENCES Tasks (Task_Id)
);

CREATE TABLE Privileges (
    Privilege_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Principal_Name VARCHAR(255) NOT NULL,
    PrivilegeType_Code CHAR(1) NOT NULL,
    PrincipalType_Code CHAR(1) NOT NULL,
    Role_Id INT NOT NULL,
    Environment_Id INT NULL,
    UserDirectory_Id INT NOT NULL,
    CONSTRAINT FK__Privileges__Roles FOREIGN KEY (Role_Id) REFERENCES Roles (Role_Id) ON DELETE CASCADE,
    CONSTRAINT FK__Privileges__Environments FOREIGN KEY (Environment_Id) REFERENCES Environments (Environment_Id) ON DELETE CASCADE,
    CONSTRAINT FK__Privileges__UserDirectories FOREIGN KEY (UserDirectory_Id) REFERENCES UserDirectories (UserDirectory_Id) ON DELETE CASCADE
);

DELIMITER $$

-- A comma list with the blanks around its commas removed, for FIND_IN_SET.
CREATE OR REPLACE FUNCTION Csv_Normalize(Names_Csv LONGTEXT) RETURNS LONGTEXT DETERMINISTIC
RETURN TRIM(REGEXP_REPLACE(Names_Csv, '\\s*,\\s*', ','))$$

-- Replaces the tasks of a role with the tasks named in a comma list.
CREATE OR REPLACE PROCEDURE Security_SetRoleTasks(IN Role_Id INT, IN Tasks_Csv LONGTEXT)
BEGIN
    DELETE rt FROM RoleTasks rt WHERE rt.Role_Id = Role_Id;
    INSERT INTO RoleTasks (Role_Id, Task_Id)
    SELECT Role_Id, t.Task_Id FROM Tasks t WHERE FIND_IN_SET(t.Task_Name, Csv_Normalize(Tasks_Csv)) > 0;
END$$

CREATE OR REPLACE PROCEDURE Security_CreateOrUpdateRole(
    INOUT Role_Id INT,
    IN Role_Name VARCHAR(50),
    IN Role_Description LONGTEXT,
    IN Tasks_Csv LONGTEXT)
BEGIN
    IF Role_Id IS NULL THEN
        INSERT INTO Roles (Role_Name, Role_Description) VALUES (Role_Name, Role_Description);
        SET Role_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Roles r SET r.Role_Name = Role_Name, r.Role_Description = Role_Description WHERE r.Role_Id = Role_Id;
    END IF;
    CALL Security_SetRoleTasks(Role_Id, Tasks_Csv);
END$$

CREATE OR REPLACE PROCEDURE Security_DeleteRole(IN Role_Id INT)
BEGIN
    DELETE r FROM Roles r WHERE r.Role_Id = Role_Id;
END$$

-- The anonymous role is made once, with the tasks given; later calls return it as it is.
CREATE OR REPLACE PROCEDURE Security_GetOrAddAnonymousRole(
    IN Tasks_Csv LONGTEXT,
    INOUT Role_Id INT)
BEGIN
    SET Role_Id = (SELECT r.Role_Id FROM Roles r WHERE r.Anonymous_Indicator = 'Y');
    IF Role_Id IS NULL THEN
        INSERT INTO Roles (Role_Name, Role_Description, Anonymous_Indicator) VALUES ('Anonymous', NULL, 'Y');
        SET Role_Id = LAST_INSERT_ID();
        CALL Security_SetRoleTasks(Role_Id, Tasks_Csv);
    END IF;
END$$

-- A role may be scoped to an environment when all its tasks may.
CREATE OR REPLACE PROCEDURE Security_GetRoles(IN IncludeAnonymous_Indicator CHAR(1))
BEGIN
    SELECT r.Role_Id, r.Role_Name, r.Role_Description,
           IF(MIN(t.EnvironmentScopable_Indicator) = 'N', 'N', 'Y') AS EnvironmentScopable_Indicator
    FROM Roles r
    LEFT JOIN RoleTasks rt ON rt.Role_Id = r.Role_Id
    LEFT JOIN Tasks t ON t.Task_Id = rt.Task_Id
    WHERE r.Anonymous_Indicator = 'N' OR IncludeAnonymous_Indicator = 'Y'
    GROUP BY r.Role_Id, r.Role_Name, r.Role_Description
    ORDER BY r.Role_Name;
    SELECT r.Role_Id, r.Role_Name, t.Task_Id, t.Task_Name
    FROM Roles r
    JOIN RoleTasks rt ON rt.Role_Id = r.Role_Id
    JOIN Tasks t ON t.Task_Id = rt.Task_Id
    WHERE r.Anonymous_Indicator = 'N' OR IncludeAnonymous_Indicator = 'Y'
    ORDER BY r.Role_Name, t.Task_Name;
END$$

CREATE OR REPLACE PROCEDURE Security_GetRole(IN Role_Id INT)
BEGIN
    SELECT r.Role_Id, r.Role_Name, r.Role_Description,
           IF(MIN(t.EnvironmentScopable_Indicator) = 'N', 'N', 'Y') AS EnvironmentScopable_Indicator
    FROM Roles r
    LEFT JOIN RoleTasks rt ON rt.Role_Id = r.Role_Id
    LEFT JOIN Tasks t ON t.Task_Id = rt.Task_Id
    WHERE r.Role_Id = Role_Id
    GROUP BY r.Role_Id, r.Role_Name, r.Role_Description;
    SELECT r.Role_Id, r.Role_Name, t.Task_Id, t.Task_Name
    FROM Roles r
    JOIN RoleTasks rt ON rt.Role_Id = r.Role_Id
    JOIN Tasks t ON t.Task_Id = rt.Task_Id
    WHERE r.Role_Id = Role_Id
    ORDER BY t.Task_Name;
END$$

CREATE OR REPLACE PROCEDURE Security_GetTasks()
BEGIN
    SELECT t.Task_Id, t.Task_Name, t.EnvironmentScopable_Indicator FROM Tasks t ORDER BY t.Task_Id;
END$$

CREATE OR REPLACE PROCEDURE Security_AddPrivilege(
    INOUT Privilege_Id INT,
    IN UserDirectory_Id INT,
    IN Principal_Name VARCHAR(255),
    IN PrincipalType_Code CHAR(1),
    IN Role_Id INT,
    IN Environment_Id INT,
    IN PrivilegeType_Code CHAR(1))
BEGIN
    IF Privilege_Id IS NULL THEN
        INSERT INTO Privileges (Principal_Name, PrivilegeType_Code, PrincipalType_Code, Role_Id, Environment_Id, UserDirectory_Id)
        VALUES (Principal_Name, PrivilegeType_Code, PrincipalType_Code, Role_Id, Environment_Id, UserDirectory_Id);
        SET Privilege_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Privileges p
        SET p.Principal_Name = Principal_Name, p.PrivilegeType_Code = PrivilegeType_Code,
            p.PrincipalType_Code = PrincipalType_Code, p.Role_Id = Role_Id,
            p.Environment_Id = Environment_Id, p.UserDirectory_Id = UserDirectory_Id
        WHERE p.Privilege_Id = Privilege_Id;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE Security_RemovePrivilege(IN Privilege_Id INT)
BEGIN
    DELETE p FROM Privileges p WHERE p.Privilege_Id = Privilege_Id;
END$$

-- Criteria left null do not filter.
CREATE OR REPLACE PROCEDURE Security_GetPrivileges(
    IN UserDirectory_Id INT,
    IN PrincipalType_Code CHAR(1))
BEGIN
    SELECT p.Privilege_Id, p.Principal_Name, p.PrincipalType_Code, p.PrivilegeType_Code, p.UserDirectory_Id,
           p.Environment_Id, p.Role_Id, r.Role_Name, e.Environment_Name
    FROM Privileges p
    JOIN Roles r ON r.Role_Id = p.Role_Id
    LEFT JOIN Environments e ON e.Environment_Id = p.Environment_Id
    WHERE (UserDirectory_Id IS NULL OR p.UserDirectory_Id = UserDirectory_Id)
      AND (PrincipalType_Code IS NULL OR p.PrincipalType_Code = PrincipalType_Code)
    ORDER BY p.Privilege_Id;
END$$

-- The privileges of a user (principal type U) and of the groups named (principal type G) in one directory.
CREATE OR REPLACE PROCEDURE Security_GetUserPrivileges(
    IN UserDirectory_Id INT,
    IN User_Name VARCHAR(255),
    IN GroupNames_Csv LONGTEXT)
BEGIN
    SELECT p.Privilege_Id, p.Principal_Name, p.PrincipalType_Code, p.PrivilegeType_Code, p.UserDirectory_Id,
           p.Environment_Id, p.Role_Id, r.Role_Name, e.Environment_Name
    FROM Privileges p
    JOIN Roles r ON r.Role_Id = p.Role_Id
    LEFT JOIN Environments e ON e.Environment_Id = p.Environment_Id
    WHERE p.UserDirectory_Id = UserDirectory_Id
      AND ((p.PrincipalType_Code = 'U' AND p.Principal_Name = User_Name)
        OR (p.PrincipalType_Code = 'G' AND FIND_IN_SET(p.Principal_Name, Csv_Normalize(GroupNames_Csv)) > 0))
    ORDER BY p.Privilege_Id;
END$$

DELIMITER ;
