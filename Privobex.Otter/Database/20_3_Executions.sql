-- Executions (of jobs, servers' routine runs, or manual executions) and their logs: scopes numbered per execution
-- and nested by their parent scope, and log entries numbered per execution.
-- Procedure parameters carry the wrappers' names, so columns are always written with their table alias.

CREATE TABLE Executions (
    Execution_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Start_Date DATETIME(3) NOT NULL,
    End_Date DATETIME(3) NULL,
    ExecutionStatus_Code CHAR(1) NULL,
    ExecutionRunState_Code CHAR(1) NOT NULL,
    ExecutionMode_Code CHAR(1) NOT NULL
);

CREATE TABLE PlanExecutions (
    Execution_Id INT NOT NULL PRIMARY KEY,
    Job_Id INT NULL,
    Server_Id INT NULL,
    Simulation_Indicator CHAR(1) NOT NULL DEFAULT 'N',
    DriftDetected_Indicator CHAR(1) NOT NULL DEFAULT 'N',
    CONSTRAINT FK__PlanExecutions__Executions FOREIGN KEY (Execution_Id) REFERENCES Executions (Execution_Id) ON DELETE CASCADE,
    CONSTRAINT FK__PlanExecutions__Jobs FOREIGN KEY (Job_Id) REFERENCES Jobs (Job_Id) ON DELETE SET NULL
);

CREATE TABLE ManualExecutions (
    Execution_Id INT NOT NULL PRIMARY KEY,
    ExecutionType_Name VARCHAR(50) NOT NULL,
    Execution_Configuration LONGTEXT NULL,
    CONSTRAINT FK__ManualExecutions__Executions FOREIGN KEY (Execution_Id) REFERENCES Executions (Execution_Id) ON DELETE CASCADE
);

CREATE TABLE ScopedExecutionLogs (
    Execution_Id INT NOT NULL,
    Scope_Sequence INT NOT NULL,
    Parent_Scope_Sequence INT NULL,
    Scope_Name LONGBLOB NOT NULL,
    Start_Date DATETIME(3) NOT NULL,
    End_Date DATETIME(3) NULL,
    HighestLogEntry_Level INT NULL,
    PRIMARY KEY (Execution_Id, Scope_Sequence),
    CONSTRAINT FK__ScopedExecutionLogs__Executions FOREIGN KEY (Execution_Id) REFERENCES Executions (Execution_Id) ON DELETE CASCADE,
    CONSTRAINT FK__ScopedExecutionLogs__Parent FOREIGN KEY (Execution_Id, Parent_Scope_Sequence) REFERENCES ScopedExecutionLogs (Execution_Id, Scope_Sequence)
);

CREATE TABLE ScopedExecutionLogEntries (
    Execution_Id INT NOT NULL,
    LogEntry_Sequence INT NOT NULL,
    Scope_Sequence INT NOT NULL,
    LogEntry_Level INT NOT NULL,
    LogEntry_Text LONGBLOB NOT NULL,
    LogEntry_Date DATETIME(3) NOT NULL,
    PRIMARY KEY (Execution_Id, LogEntry_Sequence),
    CONSTRAINT FK__ScopedExecutionLogEntries__Scopes FOREIGN KEY (Execution_Id, Scope_Sequence) REFERENCES ScopedExecutionLogs (Execution_Id, Scope_Sequence) ON DELETE CASCADE
);

CREATE VIEW Executions_Extended AS
SELECT e.Execution_Id, p.Job_Id, p.Server_Id, s.Server_Name, e.Start_Date, e.End_Date,
       e.ExecutionStatus_Code, e.ExecutionRunState_Code, e.ExecutionMode_Code,
       p.Simulation_Indicator, p.DriftDetected_Indicator,
       j.Plan_Name, j.Raft_Id, r.Raft_Name, j.Job_Name, j.JobTarget_Code, j.Start_Date AS Job_Start_Date, j.LastRun_Date,
       j.Simulation_Indicator AS Job_Simulation_Indicator, j.JobState_Code,
       m.Execution_Configuration AS ManualExecution_Configuration, m.ExecutionType_Name AS ManualExecutionType_Name
  FROM Executions e
  LEFT JOIN PlanExecutions p ON p.Execution_Id = e.Execution_Id
  LEFT JOIN Servers s ON s.Server_Id = p.Server_Id
  LEFT JOIN Jobs j ON j.Job_Id = p.Job_Id
  LEFT JOIN Rafts r ON r.Raft_Id = j.Raft_Id
  LEFT JOIN ManualExecutions m ON m.Execution_Id = e.Execution_Id;

CREATE VIEW Jobs_Extended AS
SELECT j.Job_Id, j.JobType_Code, j.Plan_Name, j.Raft_Id, r.Raft_Name, j.Job_Name, j.JobTarget_Code, j.Start_Date, j.LastRun_Date,
       j.Simulation_Indicator, j.JobState_Code, j.Schedule_Id, s.Schedule_Name, s.Schedule_Configuration,
       s.Active_Indicator AS Schedule_Active_Indicator,
       le.Execution_Id AS LatestCompleted_Execution_Id, le.Start_Date AS LatestCompleted_Execution_Start_Date,
       j.TriggeredByTemplate_Id, t.JobTemplate_Name AS TriggeredByTemplate_Name
  FROM Jobs j
  LEFT JOIN Rafts r ON r.Raft_Id = j.Raft_Id
  LEFT JOIN Schedules s ON s.Schedule_Id = j.Schedule_Id
  LEFT JOIN JobTemplates t ON t.JobTemplate_Id = j.TriggeredByTemplate_Id
  LEFT JOIN Executions le ON le.Execution_Id = (
        SELECT MAX(pe.Execution_Id) FROM PlanExecutions pe JOIN Executions ce ON ce.Execution_Id = pe.Execution_Id
         WHERE pe.Job_Id = j.Job_Id AND ce.ExecutionRunState_Code = 'C');

DELIMITER $$

-- starts an execution (run state Executing) of a job or server plan, or a manual execution when a type name is given
CREATE OR REPLACE PROCEDURE Executions_StartExecution(
    IN Start_Date DATETIME(3), IN ExecutionMode_Code CHAR(1), IN Simulation_Indicator CHAR(1), IN Job_Id INT, IN Server_Id INT,
    IN ManualExecutionType_Name VARCHAR(50), IN ManualExecution_Configuration LONGTEXT, INOUT Execution_Id INT)
BEGIN
    INSERT INTO Executions (Execution_Id, Start_Date, ExecutionRunState_Code, ExecutionMode_Code)
    VALUES (Execution_Id, COALESCE(Start_Date, UTC_TIMESTAMP(3)), 'X', ExecutionMode_Code);
    SET Execution_Id = COALESCE(Execution_Id, LAST_INSERT_ID());
    IF ManualExecutionType_Name IS NOT NULL THEN
        INSERT INTO ManualExecutions (Execution_Id, ExecutionType_Name, Execution_Configuration)
        VALUES (Execution_Id, ManualExecutionType_Name, ManualExecution_Configuration);
    ELSE
        INSERT INTO PlanExecutions (Execution_Id, Job_Id, Server_Id, Simulation_Indicator)
        VALUES (Execution_Id, Job_Id, Server_Id, COALESCE(Simulation_Indicator, 'N'));
    END IF;
END$$

CREATE OR REPLACE PROCEDURE Executions_CompleteExecution(
    IN Execution_Id INT, IN End_Date DATETIME(3), IN ExecutionStatus_Code CHAR(1), IN DriftDetected_Indicator CHAR(1))
BEGIN
    UPDATE Executions e
       SET e.End_Date = COALESCE(End_Date, UTC_TIMESTAMP(3)), e.ExecutionStatus_Code = ExecutionStatus_Code, e.ExecutionRunState_Code = 'C'
     WHERE e.Execution_Id = Execution_Id;
    UPDATE PlanExecutions p
       SET p.DriftDetected_Indicator = COALESCE(DriftDetected_Indicator, p.DriftDetected_Indicator)
     WHERE p.Execution_Id = Execution_Id;
END$$

-- ends the executions that were left running when the service stopped, as failed
CREATE OR REPLACE PROCEDURE Executions_ServiceStartCleanup()
BEGIN
    UPDATE ScopedExecutionLogs l JOIN Executions e ON e.Execution_Id = l.Execution_Id
       SET l.End_Date = UTC_TIMESTAMP(3)
     WHERE e.ExecutionRunState_Code <> 'C' AND l.End_Date IS NULL;
    UPDATE Executions e
       SET e.End_Date = COALESCE(e.End_Date, UTC_TIMESTAMP(3)), e.ExecutionStatus_Code = 'E', e.ExecutionRunState_Code = 'C'
     WHERE e.ExecutionRunState_Code <> 'C';
END$$

CREATE OR REPLACE PROCEDURE Executions_DeleteExecution(IN Execution_Id INT)
BEGIN
    DELETE en FROM ScopedExecutionLogEntries en WHERE en.Execution_Id = Execution_Id;
    UPDATE ScopedExecutionLogs l SET l.Parent_Scope_Sequence = NULL WHERE l.Execution_Id = Execution_Id;
    DELETE e FROM Executions e WHERE e.Execution_Id = Execution_Id;
END$$

CREATE OR REPLACE PROCEDURE Executions_GetExecution(IN Execution_Id INT)
BEGIN
    SELECT e.* FROM Executions_Extended e WHERE e.Execution_Id = Execution_Id;
END$$

CREATE OR REPLACE PROCEDURE Executions_GetExecutions(
    IN Execution_Count INT, IN ExecutionRunState_Code CHAR(1), IN ExecutionStatus_Code CHAR(1), IN ExecutionMode_Code CHAR(1))
BEGIN
    DECLARE Row_Limit BIGINT DEFAULT COALESCE(Execution_Count, 2147483647);
    SELECT e.* FROM Executions_Extended e
     WHERE (ExecutionRunState_Code IS NULL OR e.ExecutionRunState_Code = ExecutionRunState_Code)
       AND (ExecutionStatus_Code IS NULL OR e.ExecutionStatus_Code = ExecutionStatus_Code)
       AND (ExecutionMode_Code IS NULL OR e.ExecutionMode_Code = ExecutionMode_Code)
     ORDER BY e.Execution_Id DESC
     LIMIT Row_Limit;
END$$

-- the latest executions of jobs, optionally of one server and one status
CREATE OR REPLACE PROCEDURE Jobs_GetJobHistory(IN Execution_Count INT, IN Server_Id INT, IN ExecutionStatus_Code CHAR(1))
BEGIN
    DECLARE Row_Limit BIGINT DEFAULT COALESCE(Execution_Count, 2147483647);
    SELECT e.* FROM Executions_Extended e
     WHERE e.Job_Id IS NOT NULL
       AND (Server_Id IS NULL OR e.Server_Id = Server_Id)
       AND (ExecutionStatus_Code IS NULL OR e.ExecutionStatus_Code = ExecutionStatus_Code)
     ORDER BY e.Execution_Id DESC
     LIMIT Row_Limit;
END$$

-- opens a log scope; Scope_Sequence numbers the scopes of an execution from 1 unless one is given
CREATE OR REPLACE PROCEDURE Executions_CreateLogScope(
    IN Execution_Id INT, IN Scope_Name LONGBLOB, IN Parent_Scope_Sequence INT, IN Start_Date DATETIME(3), INOUT Scope_Sequence INT)
BEGIN
    IF Scope_Sequence IS NULL THEN
        SET Scope_Sequence = (SELECT COALESCE(MAX(l.Scope_Sequence), 0) + 1 FROM ScopedExecutionLogs l WHERE l.Execution_Id = Execution_Id);
    END IF;
    INSERT INTO ScopedExecutionLogs (Execution_Id, Scope_Sequence, Parent_Scope_Sequence, Scope_Name, Start_Date)
    VALUES (Execution_Id, Scope_Sequence, Parent_Scope_Sequence, COALESCE(Scope_Name, ''), COALESCE(Start_Date, UTC_TIMESTAMP(3)));
END$$

CREATE OR REPLACE PROCEDURE Executions_CompleteLogScope(IN Execution_Id INT, IN Scope_Sequence INT, IN End_Date DATETIME(3))
BEGIN
    UPDATE ScopedExecutionLogs l
       SET l.End_Date = COALESCE(End_Date, UTC_TIMESTAMP(3))
     WHERE l.Execution_Id = Execution_Id AND l.Scope_Sequence = Scope_Sequence;
END$$

-- adds an entry to a scope; the scope and the scopes around it keep the highest level logged in them
CREATE OR REPLACE PROCEDURE Executions_AddLogEntry(
    IN Execution_Id INT, IN Scope_Sequence INT, IN LogEntry_Level INT, IN LogEntry_Text LONGBLOB, IN LogEntry_Date DATETIME(3))
BEGIN
    DECLARE Current_Scope INT DEFAULT Scope_Sequence;
    INSERT INTO ScopedExecutionLogEntries (Execution_Id, LogEntry_Sequence, Scope_Sequence, LogEntry_Level, LogEntry_Text, LogEntry_Date)
    SELECT Execution_Id, COALESCE(MAX(en.LogEntry_Sequence), 0) + 1, Scope_Sequence, LogEntry_Level, COALESCE(LogEntry_Text, ''), COALESCE(LogEntry_Date, UTC_TIMESTAMP(3))
      FROM ScopedExecutionLogEntries en WHERE en.Execution_Id = Execution_Id;
    WHILE Current_Scope IS NOT NULL DO
        UPDATE ScopedExecutionLogs l
           SET l.HighestLogEntry_Level = GREATEST(COALESCE(l.HighestLogEntry_Level, LogEntry_Level), LogEntry_Level)
         WHERE l.Execution_Id = Execution_Id AND l.Scope_Sequence = Current_Scope;
        SET Current_Scope = (SELECT l.Parent_Scope_Sequence FROM ScopedExecutionLogs l WHERE l.Execution_Id = Execution_Id AND l.Scope_Sequence = Current_Scope);
    END WHILE;
END$$

CREATE OR REPLACE PROCEDURE Executions_GetExecutionLogScopes(IN Execution_Id INT)
BEGIN
    SELECT l.* FROM ScopedExecutionLogs l WHERE l.Execution_Id = Execution_Id ORDER BY l.Scope_Sequence;
END$$

-- entries of one scope (or all), of scopes whose highest level reaches the minimum; debug entries (level 0) only when asked
CREATE OR REPLACE PROCEDURE Executions_GetLogEntries(
    IN Execution_Id INT, IN Scope_Sequence INT, IN Minimum_Scope_HighestLogEntry_Level INT, IN IncludeDebug_Indicator CHAR(1))
BEGIN
    SELECT en.* FROM ScopedExecutionLogEntries en
      JOIN ScopedExecutionLogs l ON l.Execution_Id = en.Execution_Id AND l.Scope_Sequence = en.Scope_Sequence
     WHERE en.Execution_Id = Execution_Id
       AND (Scope_Sequence IS NULL OR en.Scope_Sequence = Scope_Sequence)
       AND (Minimum_Scope_HighestLogEntry_Level IS NULL OR l.HighestLogEntry_Level >= Minimum_Scope_HighestLogEntry_Level)
       AND (IncludeDebug_Indicator = 'Y' OR en.LogEntry_Level > 0)
     ORDER BY en.LogEntry_Sequence;
END$$

CREATE OR REPLACE PROCEDURE Executions_GetPartialExecutionLog(IN Execution_Id INT, IN Minimum_LogEntry_Sequence INT, IN IncludeDebug_Indicator CHAR(1))
BEGIN
    SELECT en.* FROM ScopedExecutionLogEntries en
     WHERE en.Execution_Id = Execution_Id
       AND en.LogEntry_Sequence >= COALESCE(Minimum_LogEntry_Sequence, 0)
       AND (IncludeDebug_Indicator = 'Y' OR en.LogEntry_Level > 0)
     ORDER BY en.LogEntry_Sequence;
END$$

DELIMITER ;
