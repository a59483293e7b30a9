-- Users (of the built-in directory), their groups, and the user directories.
-- Users_Xml and Groups_Xml carry member names in one plain shape: a root element with one child per name,
-- e.g. <Groups><Group>Admins</Group></Groups> or <Users><User>alice</User></Users>.
-- Procedure parameters carry the wrappers' names, so columns are always written with their table alias.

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
    CONSTRAINT FK__UserGroups__Users FOREIGN KEY (User_Name) REFERENCES Users (User_Name) ON DELETE CASCADE,
    CONSTRAINT FK__UserGroups__Groups FOREIGN KEY (Group_Name) REFERENCES `Groups` (Group_Name) ON DELETE CASCADE
);

CREATE TABLE UserDirectories (
    UserDirectory_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserDirectory_Name VARCHAR(50) NOT NULL,
    UserDirectory_Configuration LONGTEXT NOT NULL
);

DELIMITER $$

-- Name of the i-th child of an XML name list, with the predefined entities decoded.
CREATE OR REPLACE FUNCTION Xml_GetName(Names_Xml LONGTEXT, Item_Number INT) RETURNS VARCHAR(255) DETERMINISTIC
RETURN REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(TRIM(ExtractValue(Names_Xml, '/*/*[$Item_Number]')),
    '&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&apos;', ''''), '&amp;', '&')$$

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
        DELETE ug FROM UserGroups ug WHERE ug.User_Name = User_Name;
        SET n = ExtractValue(Groups_Xml, 'count(/*/*)');
        WHILE i <= n DO
            INSERT IGNORE INTO `Groups` (Group_Name) VALUES (Xml_GetName(Groups_Xml, i));
            INSERT IGNORE INTO UserGroups (User_Name, Group_Name) VALUES (User_Name, Xml_GetName(Groups_Xml, i));
            SET i = i + 1;
        END WHILE;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE Users_CreateOrUpdateGroup(
    IN Group_Name VARCHAR(50),
    IN Users_Xml LONGTEXT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT 0;
    INSERT IGNORE INTO `Groups` (Group_Name) VALUES (Group_Name);
    IF Users_Xml IS NOT NULL THEN
        DELETE ug FROM UserGroups ug WHERE ug.Group_Name = Group_Name;
        SET n = ExtractValue(Users_Xml, 'count(/*/*)');
        WHILE i <= n DO
            INSERT IGNORE INTO UserGroups (User_Name, Group_Name)
            SELECT u.User_Name, Group_Name FROM Users u WHERE u.User_Name = Xml_GetName(Users_Xml, i);
            SET i = i + 1;
        END WHILE;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE Users_DeleteUser(IN User_Name VARCHAR(255))
BEGIN
    DELETE u FROM Users u WHERE u.User_Name = User_Name;
END$$

CREATE OR REPLACE PROCEDURE Users_DeleteGroup(IN Group_Name VARCHAR(50))
BEGIN
    DELETE g FROM `Groups` g WHERE g.Group_Name = Group_Name;
END$$

CREATE OR REPLACE PROCEDURE Users_GetGroups()
BEGIN
    SELECT g.Group_Name FROM `Groups` g ORDER BY g.Group_Name;
END$$

CREATE OR REPLACE PROCEDURE Users_GetUser(IN User_Name VARCHAR(255))
BEGIN
    SELECT u.* FROM Users u WHERE u.User_Name = User_Name;
    SELECT ug.User_Name, ug.Group_Name FROM UserGroups ug WHERE ug.User_Name = User_Name ORDER BY ug.Group_Name;
END$$

CREATE OR REPLACE PROCEDURE Users_GetUsers()
BEGIN
    SELECT u.* FROM Users u ORDER BY u.User_Name;
    SELECT ug.User_Name, ug.Group_Name FROM UserGroups ug ORDER BY ug.User_Name, ug.Group_Name;
END$$

CREATE OR REPLACE PROCEDURE Users_GetUsersInGroup(IN Group_Name VARCHAR(50))
BEGIN
    SELECT u.* FROM Users u JOIN UserGroups ug ON ug.User_Name = u.User_Name
    WHERE ug.Group_Name = Group_Name ORDER BY u.User_Name;
END$$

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
END$$

CREATE OR REPLACE PROCEDURE Users_SearchGroups(
    IN Group_Name VARCHAR(50),
    IN PerformWildcardSearch_Indicator CHAR(1))
BEGIN
    SELECT g.Group_Name FROM `Groups` g
    WHERE Group_Name IS NULL
       OR (PerformWildcardSearch_Indicator = 'Y' AND g.Group_Name LIKE CONCAT('%', Group_Name, '%'))
       OR g.Group_Name = Group_Name
    ORDER BY g.Group_Name;
END$$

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
END$$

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
END$$

CREATE OR REPLACE PROCEDURE UserDirectories_DeleteDirectory(IN UserDirectory_Id INT)
BEGIN
    DELETE d FROM UserDirectories d WHERE d.UserDirectory_Id = UserDirectory_Id;
END$$

CREATE OR REPLACE PROCEDURE UserDirectories_GetDirectories()
BEGIN
    SELECT d.UserDirectory_Id, d.UserDirectory_Name, d.UserDirectory_Configuration
    FROM UserDirectories d ORDER BY d.UserDirectory_Id;
END$$

DELIMITER ;
