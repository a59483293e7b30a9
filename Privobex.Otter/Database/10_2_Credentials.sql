-- Resource credentials: named per credential type, optionally bound to an environment; Configuration_Xml is the persisted
-- credentials object as it comes, LegacyConfiguration_Bytes the protected form that older versions stored.
-- Procedure parameters carry the wrappers' names, so columns are always written with their table alias.

CREATE TABLE Credentials (
    Credential_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Environment_Id INT NULL,
    Credential_Name VARCHAR(50) NOT NULL,
    CredentialType_Name VARCHAR(50) NOT NULL,
    LegacyConfiguration_Bytes LONGBLOB NULL,
    Configuration_Xml LONGTEXT NULL,
    AllowFunctionAccess_Indicator CHAR(1) NOT NULL DEFAULT 'N',
    CONSTRAINT UQ__Credentials__Name UNIQUE (CredentialType_Name, Credential_Name),
    CONSTRAINT FK__Credentials__Environments FOREIGN KEY (Environment_Id) REFERENCES Environments (Environment_Id)
);

CREATE VIEW Credentials_Extended AS
SELECT c.Credential_Id, c.Environment_Id, c.Credential_Name, c.CredentialType_Name, c.Configuration_Xml,
       c.LegacyConfiguration_Bytes, c.AllowFunctionAccess_Indicator, e.Environment_Name
  FROM Credentials c
  LEFT JOIN Environments e ON e.Environment_Id = c.Environment_Id;

DELIMITER $$

-- creates a credential (or, given a Credential_Id, rewrites it; its legacy form is then dropped)
CREATE OR REPLACE PROCEDURE Credentials_CreateOrUpdateCredential(
    IN Credential_Name VARCHAR(50), IN Environment_Id INT, IN CredentialType_Name VARCHAR(50), IN Configuration_Xml LONGTEXT,
    IN AllowFunctionAccess_Indicator CHAR(1), INOUT Credential_Id INT)
BEGIN
    IF Credential_Id IS NULL THEN
        INSERT INTO Credentials (Credential_Name, Environment_Id, CredentialType_Name, Configuration_Xml, AllowFunctionAccess_Indicator)
        VALUES (Credential_Name, Environment_Id, CredentialType_Name, Configuration_Xml, COALESCE(AllowFunctionAccess_Indicator, 'N'));
        SET Credential_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Credentials c
           SET c.Credential_Name = Credential_Name, c.Environment_Id = Environment_Id, c.CredentialType_Name = CredentialType_Name,
               c.Configuration_Xml = Configuration_Xml, c.LegacyConfiguration_Bytes = NULL,
               c.AllowFunctionAccess_Indicator = COALESCE(AllowFunctionAccess_Indicator, c.AllowFunctionAccess_Indicator)
         WHERE c.Credential_Id = Credential_Id;
    END IF;
END$$

-- deletes a credential and returns the row that was deleted
CREATE OR REPLACE PROCEDURE Credentials_DeleteCredential(IN Credential_Id INT)
BEGIN
    SELECT c.* FROM Credentials_Extended c WHERE c.Credential_Id = Credential_Id;
    DELETE c FROM Credentials c WHERE c.Credential_Id = Credential_Id;
END$$

CREATE OR REPLACE PROCEDURE Credentials_GetCredential(IN Credential_Id INT)
BEGIN
    SELECT c.* FROM Credentials_Extended c WHERE c.Credential_Id = Credential_Id;
END$$

-- a name without a type (CredentialName "name" rather than "Type::name") matches a credential of any type
CREATE OR REPLACE PROCEDURE Credentials_GetCredentialByName(IN CredentialType_Name VARCHAR(50), IN Credential_Name VARCHAR(50))
BEGIN
    SELECT c.* FROM Credentials_Extended c
     WHERE (CredentialType_Name IS NULL OR c.CredentialType_Name = CredentialType_Name) AND c.Credential_Name = Credential_Name
     ORDER BY c.Credential_Id;
END$$

CREATE OR REPLACE PROCEDURE Credentials_GetCredentials()
BEGIN
    SELECT c.* FROM Credentials_Extended c ORDER BY c.CredentialType_Name, c.Credential_Name;
END$$

DELIMITER ;
