-- API keys and the log of the requests made with them (logged by key text, kept when a key goes).
-- Procedure parameters carry the wrappers' names, so columns are always written with their table alias.

CREATE TABLE ApiKeys (
    ApiKey_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ApiKey_Text VARCHAR(50) NOT NULL,
    ApiKey_Description LONGTEXT NULL,
    ApiKey_Configuration LONGTEXT NULL,
    CONSTRAINT UQ__ApiKeys__ApiKey_Text UNIQUE (ApiKey_Text)
);

CREATE TABLE ApiKeyAccessLogs (
    ApiKeyAccessLog_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ApiKey_Text VARCHAR(50) NULL,
    Request_Date DATETIME(3) NOT NULL,
    Request_Url LONGTEXT NULL,
    Request_Method VARCHAR(20) NULL,
    Request_Ip_Address VARCHAR(45) NULL,
    Request_Body LONGBLOB NULL,
    Response_StatusCode INT NOT NULL,
    Response_Body LONGBLOB NULL,
    KEY (ApiKey_Text)
);

DELIMITER $$

CREATE OR REPLACE PROCEDURE ApiKeys_CreateOrUpdateApiKey(
    IN ApiKey_Text VARCHAR(50),
    IN ApiKey_Description LONGTEXT,
    IN ApiKey_Configuration LONGTEXT,
    INOUT ApiKey_Id INT)
BEGIN
    IF ApiKey_Id IS NULL THEN
        INSERT INTO ApiKeys (ApiKey_Text, ApiKey_Description, ApiKey_Configuration)
        VALUES (ApiKey_Text, ApiKey_Description, ApiKey_Configuration);
        SET ApiKey_Id = LAST_INSERT_ID();
    ELSE
        UPDATE ApiKeys k
        SET k.ApiKey_Text = ApiKey_Text, k.ApiKey_Description = ApiKey_Description, k.ApiKey_Configuration = ApiKey_Configuration
        WHERE k.ApiKey_Id = ApiKey_Id;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE ApiKeys_DeleteApiKey(IN ApiKey_Id INT)
BEGIN
    DELETE k FROM ApiKeys k WHERE k.ApiKey_Id = ApiKey_Id;
END$$

CREATE OR REPLACE PROCEDURE ApiKeys_GetApiKeys()
BEGIN
    SELECT k.ApiKey_Id, k.ApiKey_Text, k.ApiKey_Description, k.ApiKey_Configuration FROM ApiKeys k ORDER BY k.ApiKey_Id;
END$$

CREATE OR REPLACE PROCEDURE ApiKeys_GetApiKey(IN ApiKey_Id INT)
BEGIN
    SELECT k.ApiKey_Id, k.ApiKey_Text, k.ApiKey_Description, k.ApiKey_Configuration FROM ApiKeys k WHERE k.ApiKey_Id = ApiKey_Id;
END$$

CREATE OR REPLACE PROCEDURE ApiKeys_GetApiKeyByName(IN ApiKey_Text VARCHAR(50))
BEGIN
    SELECT k.ApiKey_Id, k.ApiKey_Text, k.ApiKey_Description, k.ApiKey_Configuration FROM ApiKeys k WHERE k.ApiKey_Text = ApiKey_Text;
END$$

CREATE OR REPLACE PROCEDURE ApiKeys_LogRequest(
    IN ApiKey_Text VARCHAR(50),
    IN Request_Date DATETIME(3),
    IN Request_Url LONGTEXT,
    IN Request_Method VARCHAR(20),
    IN Request_Ip_Address VARCHAR(45),
    IN Response_StatusCode INT,
    IN Request_Body LONGBLOB,
    IN Response_Body LONGBLOB)
BEGIN
    INSERT INTO ApiKeyAccessLogs (ApiKey_Text, Request_Date, Request_Url, Request_Method, Request_Ip_Address,
                                  Request_Body, Response_StatusCode, Response_Body)
    VALUES (ApiKey_Text, Request_Date, Request_Url, Request_Method, Request_Ip_Address,
            Request_Body, Response_StatusCode, Response_Body);
END$$

CREATE OR REPLACE PROCEDURE ApiKeys_GetAccessLog(IN ApiKeyAccessLog_Id INT)
BEGIN
    SELECT l.* FROM ApiKeyAccessLogs l WHERE l.ApiKeyAccessLog_Id = ApiKeyAccessLog_Id;
END$$

-- The newest requests made with a key (with every key when none is given), at most Log_Count of them when given.
CREATE OR REPLACE PROCEDURE ApiKeys_GetAccessLogs(IN ApiKey_Id INT, IN Log_Count INT)
BEGIN
    DECLARE n BIGINT UNSIGNED DEFAULT IFNULL(Log_Count, 18446744073709551615);
    SELECT l.* FROM ApiKeyAccessLogs l
    WHERE ApiKey_Id IS NULL OR l.ApiKey_Text = (SELECT k.ApiKey_Text FROM ApiKeys k WHERE k.ApiKey_Id = ApiKey_Id)
    ORDER BY l.Request_Date DESC, l.ApiKeyAccessLog_Id DESC
    LIMIT n;
END$$

DELIMITER ;
