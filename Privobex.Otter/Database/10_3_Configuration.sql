-- Configuration values (key and text) and the log messages that DatabaseMessenger writes.
-- Procedure parameters carry the wrappers' names, so columns are always written with their table alias.

CREATE TABLE Configuration (
    Key_Name VARCHAR(200) NOT NULL PRIMARY KEY,
    Value_Text LONGTEXT NULL
);

CREATE TABLE LogMessages (
    LogMessage_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Logged_Date DATETIME(3) NOT NULL,
    Message_Text LONGTEXT NOT NULL,
    Message_Level INT NOT NULL,
    Category_Name VARCHAR(30) NULL,
    Details_Bytes LONGBLOB NULL,
    ShowNotification_Indicator CHAR(1) NOT NULL DEFAULT 'N',
    Job_Id INT NULL,
    Server_Id INT NULL,
    Environment_Id INT NULL
);

DELIMITER $$

CREATE OR REPLACE PROCEDURE Configuration_GetValues()
BEGIN
    SELECT c.Key_Name, c.Value_Text FROM Configuration c ORDER BY c.Key_Name;
END$$

CREATE OR REPLACE PROCEDURE Configuration_SetValue(IN Key_Name VARCHAR(200), IN Value_Text LONGTEXT)
BEGIN
    IF EXISTS (SELECT 1 FROM Configuration c WHERE c.Key_Name = Key_Name) THEN
        UPDATE Configuration c SET c.Value_Text = Value_Text WHERE c.Key_Name = Key_Name;
    ELSE
        INSERT INTO Configuration (Key_Name, Value_Text) VALUES (Key_Name, Value_Text);
    END IF;
END$$

CREATE OR REPLACE PROCEDURE LogMessages_AddMessage(
    IN Message_Text LONGTEXT, IN Message_Level INT, IN Category_Name VARCHAR(30), IN Details_Bytes LONGBLOB,
    IN ShowNotification_Indicator CHAR(1), IN Job_Id INT, IN Server_Id INT, IN Environment_Id INT)
BEGIN
    INSERT INTO LogMessages (Logged_Date, Message_Text, Message_Level, Category_Name, Details_Bytes, ShowNotification_Indicator, Job_Id, Server_Id, Environment_Id)
    VALUES (UTC_TIMESTAMP(3), Message_Text, Message_Level, Category_Name, Details_Bytes, COALESCE(ShowNotification_Indicator, 'N'), Job_Id, Server_Id, Environment_Id);
END$$

-- deletes the message, or every message when LogMessage_Id is NULL
CREATE OR REPLACE PROCEDURE LogMessages_DeleteMessages(IN LogMessage_Id INT)
BEGIN
    DELETE m FROM LogMessages m WHERE LogMessage_Id IS NULL OR m.LogMessage_Id = LogMessage_Id;
END$$

CREATE OR REPLACE PROCEDURE LogMessages_GetCategories()
BEGIN
    SELECT DISTINCT m.Category_Name FROM LogMessages m WHERE m.Category_Name IS NOT NULL ORDER BY m.Category_Name;
END$$

CREATE OR REPLACE PROCEDURE LogMessages_GetMessage(IN LogMessage_Id INT)
BEGIN
    SELECT m.* FROM LogMessages_Extended m WHERE m.LogMessage_Id = LogMessage_Id;
END$$

-- the newest Row_Count messages (all when NULL) of at least the given level, in the given category and of the given
-- job, server and environment; each filter that is NULL matches every message
CREATE OR REPLACE PROCEDURE LogMessages_GetMessages(
    IN Row_Count INT, IN Message_Level INT, IN Category_Name VARCHAR(30), IN Job_Id INT, IN Server_Id INT, IN Environment_Id INT)
BEGIN
    DECLARE MaxRows INT DEFAULT COALESCE(Row_Count, 2147483647);
    SELECT m.* FROM LogMessages_Extended m
     WHERE (Message_Level IS NULL OR m.Message_Level >= Message_Level) AND (Category_Name IS NULL OR m.Category_Name = Category_Name)
       AND (Job_Id IS NULL OR m.Job_Id = Job_Id) AND (Server_Id IS NULL OR m.Server_Id = Server_Id)
       AND (Environment_Id IS NULL OR m.Environment_Id = Environment_Id)
     ORDER BY m.LogMessage_Id DESC
     LIMIT MaxRows;
END$$

DELIMITER ;
