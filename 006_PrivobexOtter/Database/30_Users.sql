-- Users, groups, user directories and security (roles, tasks, privileges).
-- Users_Xml and Groups_Xml carry member names in one plain shape: a root element with one child per name,
-- e.g. <Groups><Group>Admins</Group></Groups> or <Users><User>alice</User></Users>.
-- Tasks_Csv and GroupNames_Csv are comma lists of names.

CREATE TABLE Users (
    User_Name VARCHAR(255) NOT NULL PRIMARY KEY,
    Display_Name VARCHAR(100) NULL,
    Email_Address VARCHAR(250) NULL,
    Salt_Bytes VARBINARY(10) NULL,
    Password_Bytes VARBINARY(20) NULL,
    ChangePasswordOnLogin_Indicator CHAR(1) NOT NULL DEFAULT 'N'
);

CREATE TABLE `Groups` (
    Group_Name VARCHAR(50) NOT NULL PRIMARY KEY
);

CREATE TABLE UserGroups (
    User_Name VARCHAR(255) NOT NULL,
    Group_Name VARCHAR(50) NOT NULL,
    PRIMARY KEY (User_Name, Group_Name),
    FOREIGN KEY (User_Name) REFERENCES Users (User_Name) ON DELETE CASCADE ON UPDATE CASCADE,
    FOREIGN KEY (Group_Name) REFERENCES `Groups` (Group_Name) ON DELETE CASCADE ON UPDATE CASCADE
);

CREATE TABLE UserDirectories (
    UserDirectory_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserDirectory_Name VARCHAR(50) NOT NULL,
    UserDirectory_Configuration LONGTEXT NOT NULL
);

CREATE TABLE Tasks (
    Task_Id INT NOT NULL PRIMARY KEY,
    Task_Name VARCHAR(50) NOT NULL UNIQUE,
    EnvironmentScopable_Indicator CHAR(1) NOT NULL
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
    Role_Name VARCHAR(50) NOT NULL UNIQUE,
    Role_Description TEXT NULL,
    Anonymous_Indicator CHAR(1) NOT NULL DEFAULT 'N'
);

CREATE TABLE RoleTasks (
    Role_Id INT NOT NULL,
    Task_Id INT NOT NULL,
    PRIMARY KEY (Role_Id, Task_Id),
    FOREIGN KEY (Role_Id) REFERENCES Roles (Role_Id) ON DELETE CASCADE,
    FOREIGN KEY (Task_Id) REFERENCES Tasks (Task_Id)
);

CREATE TABLE Privileges (
    Privilege_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Principal_Name VARCHAR(255) NOT NULL,
    PrivilegeType_Code CHAR(1) NOT NULL,
    PrincipalType_Code CHAR(1) NOT NULL,
    Role_Id INT NOT NULL,
    Environment_Id INT NULL,
    UserDirectory_Id INT NOT NULL,
    FOREIGN KEY (Role_Id) REFERENCES Roles (Role_Id) ON DELETE CASCADE,
    FOREIGN KEY (Environment_Id) REFERENCES Environments (Environment_Id) ON DELETE CASCADE,
    FOREIGN KEY (UserDirectory_Id) REFERENCES UserDirectories (UserDirectory_Id) ON DELETE CASCADE
);

DELIMITER //

-- Name of the i-th child of an XML name list, with the predefined entities decoded.
CREATE OR REPLACE FUNCTION Xml_GetName(Names_Xml LONGTEXT, Item_Number INT) RETURNS VARCHAR(255) DETERMINISTIC
RETURN REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(TRIM(ExtractValue(Names_Xml, '/*/*[$Item_Number]')),
    '&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&apos;', ''''), '&amp;', '&')//

-- A comma list with the blanks around its commas removed, for FIND_IN_SET.
CREATE OR REPLACE FUNCTION Csv_Normalize(Names_Csv LONGTEXT) RETURNS LONGTEXT DETERMINISTIC
RETURN TRIM(REGEXP_REPLACE(Names_Csv, '\\s*,\\s*', ','))//

CREATE OR REPLACE PROCEDURE Users_CreateOrUpdateUser(
    IN User_Name VARCHAR(255),
    IN Display_Name VARCHAR(100),
    IN Email_Address VARCHAR(250),
    IN Groups_Xml LONGTEXT,
    IN ChangePasswordOnLogin_Indicator CHAR(1))
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT 0;
    INSERT INTO Users (User_Name, Display_Name, Email_Address, ChangePasswordOnLogin_Indicator)
    VALUES (User_Name, Display_Name, Email_Address, IFNULL(ChangePasswordOnLogin_Indicator, 'N'))
    ON DUPLICATE KEY UPDATE
        Display_Name = VALUES(Display_Name),
        Email_Address = VALUES(Email_Address),
        ChangePasswordOnLogin_Indicator = IFNULL(ChangePasswordOnLogin_Indicator, Users.ChangePasswordOnLogin_Indicator);
    IF Groups_Xml IS NOT NULL THEN
        DELETE FROM UserGroups WHERE UserGroups.User_Name = User_Name;
        SET n = ExtractValue(Groups_Xml, 'count(/*/*)');
        WHILE i <= n DO
            INSERT IGNORE INTO `Groups` (Group_Name) VALUES (Xml_GetName(Groups_Xml, i));
            INSERT IGNORE INTO UserGroups (User_Name, Group_Name) VALUES (User_Name, Xml_GetName(Groups_Xml, i));
            SET i = i + 1;
        END WHILE;
    END IF;
END//

CREATE OR REPLACE PROCEDURE Users_CreateOrUpdateGroup(
    IN Group_Name VARCHAR(50),
    IN Users_Xml LONGTEXT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT 0;
    INSERT IGNORE INTO `Groups` (Group_Name) VALUES (Group_Name);
    IF Users_Xml IS NOT NULL THEN
        DELETE FROM UserGroups WHERE UserGroups.Group_Name = Group_Name;
        SET n = ExtractValue(Users_Xml, 'count(/*/*)');
        WHILE i <= n DO
            INSERT IGNORE INTO UserGroups (User_Name, Group_Name)
            SELECT u.User_Name, Group_Name FROM Users u WHERE u.User_Name = Xml_GetName(Users_Xml, i);
            SET i = i + 1;
        END WHILE;
    END IF;
END//

CREATE OR REPLACE PROCEDURE Users_DeleteUser(IN User_Name VARCHAR(255))
BEGIN
    DELETE FROM Users WHERE Users.User_Name = User_Name;
END//

CREATE OR REPLACE PROCEDURE Users_DeleteGroup(IN Group_Name VARCHAR(50))
BEGIN
    DELETE FROM `Groups` WHERE `Groups`.Group_Name = Group_Name;
END//

CREATE OR REPLACE PROCEDURE Users_GetGroups()
BEGIN
    SELECT g.Group_Name FROM `Groups` g ORDER BY g.Group_Name;
END//

CREATE OR REPLACE PROCEDURE Users_GetUser(IN User_Name VARCHAR(255))
BEGIN
    SELECT u.* FROM Users u WHERE u.User_Name = User_Name;
    SELECT ug.User_Name, ug.Group_Name FROM UserGroups ug WHERE ug.User_Name = User_Name ORDER BY ug.Group_Name;
END//

CREATE OR REPLACE PROCEDURE Users_GetUsers()
BEGIN
    SELECT u.* FROM Users u ORDER BY u.User_Name;
    SELECT ug.User_Name, ug.Group_Name FROM UserGroups ug ORDER BY ug.User_Name, ug.Group_Name;
END//

CREATE OR REPLACE PROCEDURE Users_GetUsersInGroup(IN Group_Name VARCHAR(50))
BEGIN
    SELECT u.* FROM Users u JOIN UserGroups ug ON ug.User_Name = u.User_Name
    WHERE ug.Group_Name = Group_Name ORDER BY u.User_Name;
END//

-- With the wildcard indicator a name matches when it contains the value given; without it, when it equals it.
-- Criteria left null do not filter.
CREATE OR REPLACE PROCEDURE Users_SearchUsers(
    IN User_Name VARCHAR(255),
    IN Display_Name VARCHAR(100),
    IN Email_Address VARCHAR(250),
    IN PerformWildcardSearch_Indicator CHAR(1))
BEGIN
    IF PerformWildcardSearch_Indicator = 'Y' THEN
        SELECT u.* FROM Users u
        WHERE (User_Name IS NULL OR u.User_Name LIKE CONCAT('%', User_Name, '%'))
          AND (Display_Name IS NULL OR u.Display_Name LIKE CONCAT('%', Display_Name, '%'))
          AND (Email_Address IS NULL OR u.Email_Address LIKE CONCAT('%', Email_Address, '%'))
        ORDER BY u.User_Name;
    ELSE
        SELECT u.* FROM Users u
        WHERE (User_Name IS NULL OR u.User_Name = User_Name)
          AND (Display_Name IS NULL OR u.Display_Name = Display_Name)
          AND (Email_Address IS NULL OR u.Email_Address = Email_Address)
        ORDER BY u.User_Name;
    END IF;
END//

CREATE OR REPLACE PROCEDURE Users_SearchGroups(
    IN Group_Name VARCHAR(50),
    IN PerformWildcardSearch_Indicator CHAR(1))
BEGIN
    SELECT g.Group_Name FROM `Groups` g
    WHERE Group_Name IS NULL
       OR (PerformWildcardSearch_Indicator = 'Y' AND g.Group_Name LIKE CONCAT('%', Group_Name, '%'))
       OR g.Group_Name = Group_Name
    ORDER BY g.Group_Name;
END//

CREATE OR REPLACE PROCEDURE Users_SetPassword(
    IN User_Name VARCHAR(255),
    IN Password_Bytes VARBINARY(20),
    IN Salt_Bytes VARBINARY(10),
    IN ClearChangePasswordOnLogin_Indicator CHAR(1))
BEGIN
    UPDATE Users u
    SET u.Password_Bytes = Password_Bytes,
        u.Salt_Bytes = Salt_Bytes,
        u.ChangePasswordOnLogin_Indicator = IF(ClearChangePasswordOnLogin_Indicator = 'Y', 'N', u.ChangePasswordOnLogin_Indicator)
    WHERE u.User_Name = User_Name;
END//

CREATE OR REPLACE PROCEDURE UserDirectories_CreateOrUpdateDirectory(
    IN UserDirectory_Name VARCHAR(50),
    IN UserDirectory_Configuration LONGTEXT,
    INOUT UserDirectory_Id INT)
BEGIN
    IF UserDirectory_Id IS NULL THEN
        INSERT INTO UserDirectories (UserDirectory_Name, UserDirectory_Configuration)
        VALUES (UserDirectory_Name, UserDirectory_Configuration);
        SET UserDirectory_Id = LAST_INSERT_ID();
    ELSE
        UPDATE UserDirectories d
        SET d.UserDirectory_Name = UserDirectory_Name, d.UserDirectory_Configuration = UserDirectory_Configuration
        WHERE d.UserDirectory_Id = UserDirectory_Id;
    END IF;
END//

CREATE OR REPLACE PROCEDURE UserDirectories_DeleteDirectory(IN UserDirectory_Id INT)
BEGIN
    DELETE FROM UserDirectories WHERE UserDirectories.UserDirectory_Id = UserDirectory_Id;
END//

CREATE OR REPLACE PROCEDURE UserDirectories_GetDirectories()
BEGIN
    SELECT d.UserDirectory_Id, d.UserDirectory_Name, d.UserDirectory_Configuration
    FROM UserDirectories d ORDER BY d.UserDirectory_Id;
END//

-- Replaces the tasks of a role with the tasks named in a comma list.
CREATE OR REPLACE PROCEDURE Security_SetRoleTasks(IN Role_Id INT, IN Tasks_Csv LONGTEXT)
BEGIN
    DELETE FROM RoleTasks WHERE RoleTasks.Role_Id = Role_Id;
    INSERT INTO RoleTasks (Role_Id, Task_Id)
    SELECT Role_Id, t.Task_Id FROM Tasks t WHERE FIND_IN_SET(t.Task_Name, Csv_Normalize(Tasks_Csv)) > 0;
END//

CREATE OR REPLACE PROCEDURE Security_CreateOrUpdateRole(
    INOUT Role_Id INT,
    IN Role_Name VARCHAR(50),
    IN Role_Description TEXT,
    IN Tasks_Csv LONGTEXT)
BEGIN
    IF Role_Id IS NULL THEN
        INSERT INTO Roles (Role_Name, Role_Description) VALUES (Role_Name, Role_Description);
        SET Role_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Roles r SET r.Role_Name = Role_Name, r.Role_Description = Role_Description WHERE r.Role_Id = Role_Id;
    END IF;
    CALL Security_SetRoleTasks(Role_Id, Tasks_Csv);
END//

CREATE OR REPLACE PROCEDURE Security_DeleteRole(IN Role_Id INT)
BEGIN
    DELETE FROM Roles WHERE Roles.Role_Id = Role_Id;
END//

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
END//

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
END//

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
END//

CREATE OR REPLACE PROCEDURE Security_GetTasks()
BEGIN
    SELECT t.Task_Id, t.Task_Name, t.EnvironmentScopable_Indicator FROM Tasks t ORDER BY t.Task_Id;
END//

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
END//

CREATE OR REPLACE PROCEDURE Security_RemovePrivilege(IN Privilege_Id INT)
BEGIN
    DELETE FROM Privileges WHERE Privileges.Privilege_Id = Privilege_Id;
END//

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
END//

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
END//

DELIMITER ;
