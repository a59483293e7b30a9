-- Rafts: raft repositories, their items and variables, and content left from the legacy format.
-- Procedure parameters carry the wrappers' names, so columns are always written with their table alias.

CREATE TABLE Rafts (
    Raft_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Raft_Name VARCHAR(50) NOT NULL,
    Environment_Id INT NULL,
    Raft_Configuration LONGTEXT NOT NULL,
    CONSTRAINT UQ__Rafts__Raft_Name UNIQUE (Raft_Name)
);

CREATE TABLE RaftItems (
    Raft_Id INT NOT NULL,
    RaftItemType_Code CHAR(1) NOT NULL,
    RaftItem_Name VARCHAR(200) NOT NULL,
    Modified_Date DATETIME(3) NOT NULL,
    Content_Bytes LONGBLOB NOT NULL,
    PRIMARY KEY (Raft_Id, RaftItemType_Code, RaftItem_Name),
    CONSTRAINT FK__RaftItems__Rafts FOREIGN KEY (Raft_Id) REFERENCES Rafts (Raft_Id) ON DELETE CASCADE
);

CREATE TABLE RaftVariables (
    Raft_Id INT NOT NULL,
    Variable_Name VARCHAR(50) NOT NULL,
    ValueType_Code CHAR(1) NOT NULL,
    Variable_Value LONGTEXT NOT NULL,
    PRIMARY KEY (Raft_Id, Variable_Name),
    CONSTRAINT FK__RaftVariables__Rafts FOREIGN KEY (Raft_Id) REFERENCES Rafts (Raft_Id) ON DELETE CASCADE
);

CREATE TABLE RaftContents (
    Raft_Id INT NOT NULL PRIMARY KEY,
    Content_Bytes LONGBLOB NOT NULL,
    CONSTRAINT FK__RaftContents__Rafts FOREIGN KEY (Raft_Id) REFERENCES Rafts (Raft_Id) ON DELETE CASCADE
);

DELIMITER $$

CREATE OR REPLACE PROCEDURE Rafts_CreateOrUpdateRaft(
    IN Raft_Name VARCHAR(50), IN Environment_Id INT, IN Raft_Configuration LONGTEXT, INOUT Raft_Id INT)
BEGIN
    IF Raft_Id IS NULL THEN
        INSERT INTO Rafts (Raft_Name, Environment_Id, Raft_Configuration)
        VALUES (Raft_Name, Environment_Id, Raft_Configuration);
        SET Raft_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Rafts r
           SET r.Raft_Name = Raft_Name, r.Environment_Id = Environment_Id, r.Raft_Configuration = Raft_Configuration
         WHERE r.Raft_Id = Raft_Id;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE Rafts_DeleteRaft(IN Raft_Id INT)
BEGIN
    DELETE r FROM Rafts r WHERE r.Raft_Id = Raft_Id;
END$$

CREATE OR REPLACE PROCEDURE Rafts_GetRaft(IN Raft_Id INT)
BEGIN
    SELECT r.* FROM Rafts r WHERE r.Raft_Id = Raft_Id;
END$$

CREATE OR REPLACE PROCEDURE Rafts_GetRafts()
BEGIN
    SELECT r.* FROM Rafts r ORDER BY r.Raft_Name;
END$$

CREATE OR REPLACE PROCEDURE Rafts_CreateOrUpdateRaftItem(
    IN Raft_Id INT, IN RaftItemType_Code CHAR(1), IN RaftItem_Name VARCHAR(200), IN Modified_Date DATETIME(3), IN Content_Bytes LONGBLOB)
BEGIN
    INSERT INTO RaftItems (Raft_Id, RaftItemType_Code, RaftItem_Name, Modified_Date, Content_Bytes)
    VALUES (Raft_Id, RaftItemType_Code, RaftItem_Name, COALESCE(Modified_Date, UTC_TIMESTAMP(3)), COALESCE(Content_Bytes, ''))
    ON DUPLICATE KEY UPDATE Modified_Date = VALUES(Modified_Date), Content_Bytes = VALUES(Content_Bytes);
END$$

CREATE OR REPLACE PROCEDURE Rafts_GetRaftItem(IN Raft_Id INT, IN RaftItemType_Code CHAR(1), IN RaftItem_Name VARCHAR(200))
BEGIN
    SELECT i.* FROM RaftItems i
     WHERE i.Raft_Id = Raft_Id AND i.RaftItemType_Code = RaftItemType_Code AND i.RaftItem_Name = RaftItem_Name;
END$$

CREATE OR REPLACE PROCEDURE Rafts_GetRaftItems(IN Raft_Id INT, IN RaftItemType_Code CHAR(1))
BEGIN
    SELECT i.Raft_Id, i.RaftItemType_Code, i.RaftItem_Name, i.Modified_Date
      FROM RaftItems i
     WHERE i.Raft_Id = Raft_Id AND (RaftItemType_Code IS NULL OR i.RaftItemType_Code = RaftItemType_Code)
     ORDER BY i.RaftItemType_Code, i.RaftItem_Name;
END$$

-- a null value removes the variable (no other procedure deletes raft variables)
CREATE OR REPLACE PROCEDURE Rafts_CreateOrUpdateRaftVariable(
    IN Raft_Id INT, IN Variable_Name VARCHAR(50), IN ValueType_Code CHAR(1), IN Variable_Value LONGTEXT)
BEGIN
    IF Variable_Value IS NULL THEN
        DELETE v FROM RaftVariables v WHERE v.Raft_Id = Raft_Id AND v.Variable_Name = Variable_Name;
    ELSE
        INSERT INTO RaftVariables (Raft_Id, Variable_Name, ValueType_Code, Variable_Value)
        VALUES (Raft_Id, Variable_Name, COALESCE(ValueType_Code, 'S'), Variable_Value)
        ON DUPLICATE KEY UPDATE ValueType_Code = VALUES(ValueType_Code), Variable_Value = VALUES(Variable_Value);
    END IF;
END$$

CREATE OR REPLACE PROCEDURE Rafts_GetRaftVariables(IN Raft_Id INT)
BEGIN
    SELECT v.* FROM RaftVariables v WHERE v.Raft_Id = Raft_Id ORDER BY v.Variable_Name;
END$$

-- returns the raft's legacy content in Content_Bytes; with Delete_Indicator 'Y' the content is removed as well
CREATE OR REPLACE PROCEDURE Rafts_GetOrDeleteLegacyContent(IN Raft_Id INT, IN Delete_Indicator CHAR(1), INOUT Content_Bytes LONGBLOB)
BEGIN
    SET Content_Bytes = (SELECT c.Content_Bytes FROM RaftContents c WHERE c.Raft_Id = Raft_Id);
    IF Delete_Indicator = 'Y' THEN
        DELETE c FROM RaftContents c WHERE c.Raft_Id = Raft_Id;
    END IF;
END$$

DELIMITER ;
