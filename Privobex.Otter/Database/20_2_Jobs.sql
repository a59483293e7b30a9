-- Jobs, their targets (servers, server roles, environments), schedules and job templates.
-- Procedure parameters carry the wrappers' names, so columns are always written with their table alias.

CREATE TABLE Schedules (
    Schedule_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Schedule_Name VARCHAR(50) NOT NULL,
    Schedule_Configuration LONGTEXT NOT NULL,
    Active_Indicator CHAR(1) NOT NULL DEFAULT 'Y',
    CONSTRAINT UQ__Schedules__Schedule_Name UNIQUE (Schedule_Name)
);

CREATE TABLE JobTemplates (
    JobTemplate_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    JobTemplate_Name VARCHAR(100) NOT NULL,
    JobTemplate_Configuration LONGTEXT NOT NULL,
    CONSTRAINT UQ__JobTemplates__JobTemplate_Name UNIQUE (JobTemplate_Name)
);

CREATE TABLE Jobs (
    Job_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    JobType_Code CHAR(1) NOT NULL,
    Plan_Name VARCHAR(50) NULL,
    Raft_Id INT NULL,
    Schedule_Id INT NULL,
    Job_Name VARCHAR(50) NOT NULL,
    JobTarget_Code CHAR(1) NOT NULL,
    LastRun_Date DATETIME(3) NULL,
    Start_Date DATETIME(3) NULL,
    Simulation_Indicator CHAR(1) NOT NULL DEFAULT 'N',
    JobState_Code CHAR(1) NOT NULL DEFAULT 'P',
    TriggeredByTemplate_Id INT NULL,
    CONSTRAINT FK__Jobs__Rafts FOREIGN KEY (Raft_Id) REFERENCES Rafts (Raft_Id) ON DELETE SET NULL,
    CONSTRAINT FK__Jobs__Schedules FOREIGN KEY (Schedule_Id) REFERENCES Schedules (Schedule_Id) ON DELETE SET NULL,
    CONSTRAINT FK__Jobs__JobTemplates FOREIGN KEY (TriggeredByTemplate_Id) REFERENCES JobTemplates (JobTemplate_Id) ON DELETE SET NULL
);

CREATE TABLE JobServers (
    Job_Id INT NOT NULL,
    Server_Id INT NOT NULL,
    PRIMARY KEY (Job_Id, Server_Id),
    CONSTRAINT FK__JobServers__Jobs FOREIGN KEY (Job_Id) REFERENCES Jobs (Job_Id) ON DELETE CASCADE
);

CREATE TABLE JobServerRoles (
    Job_Id INT NOT NULL,
    ServerRole_Id INT NOT NULL,
    PRIMARY KEY (Job_Id, ServerRole_Id),
    CONSTRAINT FK__JobServerRoles__Jobs FOREIGN KEY (Job_Id) REFERENCES Jobs (Job_Id) ON DELETE CASCADE
);

CREATE TABLE JobEnvironments (
    Job_Id INT NOT NULL,
    Environment_Id INT NOT NULL,
    PRIMARY KEY (Job_Id, Environment_Id),
    CONSTRAINT FK__JobEnvironments__Jobs FOREIGN KEY (Job_Id) REFERENCES Jobs (Job_Id) ON DELETE CASCADE
);

DELIMITER $$

-- creates a job (or, given a Job_Id, rewrites it); its targets come as CSVs of ids, unknown ids are skipped
CREATE OR REPLACE PROCEDURE Jobs_CreateJob(
    IN JobType_Code CHAR(1), IN Plan_Name VARCHAR(50), IN Raft_Id INT, IN Schedule_Id INT, IN Job_Name VARCHAR(50),
    IN JobTarget_Code CHAR(1), IN Start_Date DATETIME(3), IN Simulation_Indicator CHAR(1),
    IN ServerIds_Csv LONGTEXT, IN ServerRoleIds_Csv LONGTEXT, IN EnvironmentIds_Csv LONGTEXT,
    IN TriggeredByTemplate_Id INT, INOUT Job_Id INT)
BEGIN
    IF Job_Id IS NULL THEN
        INSERT INTO Jobs (JobType_Code, Plan_Name, Raft_Id, Schedule_Id, Job_Name, JobTarget_Code, Start_Date, Simulation_Indicator, JobState_Code, TriggeredByTemplate_Id)
        VALUES (JobType_Code, Plan_Name, Raft_Id, Schedule_Id, Job_Name, JobTarget_Code, Start_Date, COALESCE(Simulation_Indicator, 'N'), 'P', TriggeredByTemplate_Id);
        SET Job_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Jobs j
           SET j.JobType_Code = JobType_Code, j.Plan_Name = Plan_Name, j.Raft_Id = Raft_Id, j.Schedule_Id = Schedule_Id,
               j.Job_Name = Job_Name, j.JobTarget_Code = JobTarget_Code, j.Start_Date = Start_Date,
               j.Simulation_Indicator = COALESCE(Simulation_Indicator, j.Simulation_Indicator), j.TriggeredByTemplate_Id = TriggeredByTemplate_Id
         WHERE j.Job_Id = Job_Id;
        DELETE t FROM JobServers t WHERE t.Job_Id = Job_Id;
        DELETE t FROM JobServerRoles t WHERE t.Job_Id = Job_Id;
        DELETE t FROM JobEnvironments t WHERE t.Job_Id = Job_Id;
    END IF;

    INSERT INTO JobServers (Job_Id, Server_Id)
    SELECT Job_Id, s.Server_Id FROM Servers s WHERE FIND_IN_SET(s.Server_Id, REPLACE(ServerIds_Csv, ' ', '')) > 0;
    INSERT INTO JobServerRoles (Job_Id, ServerRole_Id)
    SELECT Job_Id, r.ServerRole_Id FROM ServerRoles r WHERE FIND_IN_SET(r.ServerRole_Id, REPLACE(ServerRoleIds_Csv, ' ', '')) > 0;
    INSERT INTO JobEnvironments (Job_Id, Environment_Id)
    SELECT Job_Id, e.Environment_Id FROM Environments e WHERE FIND_IN_SET(e.Environment_Id, REPLACE(EnvironmentIds_Csv, ' ', '')) > 0;
END$$

CREATE OR REPLACE PROCEDURE Jobs_DeleteJob(IN Job_Id INT)
BEGIN
    DELETE j FROM Jobs j WHERE j.Job_Id = Job_Id;
END$$

CREATE OR REPLACE PROCEDURE Jobs_GetJob(IN Job_Id INT)
BEGIN
    SELECT j.* FROM Jobs_Extended j WHERE j.Job_Id = Job_Id;
    SELECT s.* FROM Servers_Extended s JOIN JobServers t ON t.Server_Id = s.Server_Id WHERE t.Job_Id = Job_Id ORDER BY s.Server_Name;
    SELECT r.* FROM ServerRoles_Extended r JOIN JobServerRoles t ON t.ServerRole_Id = r.ServerRole_Id WHERE t.Job_Id = Job_Id ORDER BY r.ServerRole_Name;
    SELECT e.* FROM Environments_Extended e JOIN JobEnvironments t ON t.Environment_Id = e.Environment_Id WHERE t.Job_Id = Job_Id ORDER BY e.Environment_Name;
END$$

CREATE OR REPLACE PROCEDURE Jobs_GetJobs(IN JobType_Code CHAR(1), IN JobState_Code CHAR(1))
BEGIN
    SELECT j.* FROM Jobs_Extended j
     WHERE (JobType_Code IS NULL OR j.JobType_Code = JobType_Code)
       AND (JobState_Code IS NULL OR j.JobState_Code = JobState_Code)
     ORDER BY j.Job_Id DESC;
END$$

-- the servers a job runs on: its servers, and the servers of its roles and environments
-- (with both roles and environments given, the servers that are in one of the roles and one of the environments)
CREATE OR REPLACE PROCEDURE Jobs_GetServersForExecution(IN Job_Id INT)
BEGIN
    DECLARE HasRoles, HasEnvironments INT;
    SET HasRoles = EXISTS (SELECT 1 FROM JobServerRoles t WHERE t.Job_Id = Job_Id);
    SET HasEnvironments = EXISTS (SELECT 1 FROM JobEnvironments t WHERE t.Job_Id = Job_Id);
    SELECT s.* FROM Servers_Extended s
     WHERE s.Server_Id IN (SELECT t.Server_Id FROM JobServers t WHERE t.Job_Id = Job_Id)
        OR ((HasRoles OR HasEnvironments)
            AND (NOT HasRoles OR s.Server_Id IN (SELECT rs.Server_Id FROM ServerRoleServers rs JOIN JobServerRoles t ON t.ServerRole_Id = rs.ServerRole_Id WHERE t.Job_Id = Job_Id))
            AND (NOT HasEnvironments OR s.Server_Id IN (SELECT es.Server_Id FROM EnvironmentServers es JOIN JobEnvironments t ON t.Environment_Id = es.Environment_Id WHERE t.Job_Id = Job_Id)))
     ORDER BY s.Server_Name;
END$$

-- null arguments leave a value as it is; SetDisabled_Indicator 'Y' disables the job, 'N' makes a disabled job pending again
CREATE OR REPLACE PROCEDURE Jobs_UpdateRecurringJob(
    IN Job_Id INT, IN Plan_Name VARCHAR(50), IN Raft_Id INT, IN Schedule_Id INT, IN Job_Name VARCHAR(50),
    IN LastRun_Date DATETIME(3), IN SetDisabled_Indicator CHAR(1))
BEGIN
    UPDATE Jobs j
       SET j.Plan_Name = COALESCE(Plan_Name, j.Plan_Name),
           j.Raft_Id = COALESCE(Raft_Id, j.Raft_Id),
           j.Schedule_Id = COALESCE(Schedule_Id, j.Schedule_Id),
           j.Job_Name = COALESCE(Job_Name, j.Job_Name),
           j.LastRun_Date = COALESCE(LastRun_Date, j.LastRun_Date),
           j.JobState_Code = CASE WHEN SetDisabled_Indicator = 'Y' THEN 'D'
                                  WHEN SetDisabled_Indicator = 'N' AND j.JobState_Code = 'D' THEN 'P'
                                  ELSE j.JobState_Code END
     WHERE j.Job_Id = Job_Id;
END$$

CREATE OR REPLACE PROCEDURE Executions_UpdateJobState(IN Job_Id INT, IN JobState_Code CHAR(1), IN LastRun_Date DATETIME(3))
BEGIN
    UPDATE Jobs j
       SET j.JobState_Code = JobState_Code, j.LastRun_Date = COALESCE(LastRun_Date, j.LastRun_Date)
     WHERE j.Job_Id = Job_Id;
END$$

CREATE OR REPLACE PROCEDURE JobTemplates_CreateOrUpdateJobTemplate(
    IN JobTemplate_Name VARCHAR(100), IN JobTemplate_Configuration LONGTEXT, INOUT JobTemplate_Id INT)
BEGIN
    IF JobTemplate_Id IS NULL THEN
        INSERT INTO JobTemplates (JobTemplate_Name, JobTemplate_Configuration) VALUES (JobTemplate_Name, JobTemplate_Configuration);
        SET JobTemplate_Id = LAST_INSERT_ID();
    ELSE
        UPDATE JobTemplates t
           SET t.JobTemplate_Name = JobTemplate_Name, t.JobTemplate_Configuration = JobTemplate_Configuration
         WHERE t.JobTemplate_Id = JobTemplate_Id;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE JobTemplates_DeleteJobTemplate(IN JobTemplate_Id INT)
BEGIN
    DELETE t FROM JobTemplates t WHERE t.JobTemplate_Id = JobTemplate_Id;
END$$

CREATE OR REPLACE PROCEDURE JobTemplates_GetJobTemplates(IN JobTemplate_Id INT, IN JobTemplate_Name VARCHAR(100))
BEGIN
    SELECT t.* FROM JobTemplates t
     WHERE (JobTemplate_Id IS NULL OR t.JobTemplate_Id = JobTemplate_Id)
       AND (JobTemplate_Name IS NULL OR t.JobTemplate_Name = JobTemplate_Name)
     ORDER BY t.JobTemplate_Name;
END$$

CREATE OR REPLACE PROCEDURE Schedules_CreateOrUpdateSchedule(
    IN Schedule_Name VARCHAR(50), IN Schedule_Configuration LONGTEXT, IN Active_Indicator CHAR(1), INOUT Schedule_Id INT)
BEGIN
    IF Schedule_Id IS NULL THEN
        INSERT INTO Schedules (Schedule_Name, Schedule_Configuration, Active_Indicator)
        VALUES (Schedule_Name, Schedule_Configuration, COALESCE(Active_Indicator, 'Y'));
        SET Schedule_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Schedules s
           SET s.Schedule_Name = Schedule_Name, s.Schedule_Configuration = Schedule_Configuration,
               s.Active_Indicator = COALESCE(Active_Indicator, s.Active_Indicator)
         WHERE s.Schedule_Id = Schedule_Id;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE Schedules_DeleteSchedule(IN Schedule_Id INT)
BEGIN
    DELETE s FROM Schedules s WHERE s.Schedule_Id = Schedule_Id;
END$$

CREATE OR REPLACE PROCEDURE Schedules_GetSchedule(IN Schedule_Id INT)
BEGIN
    SELECT s.* FROM Schedules_Extended s WHERE s.Schedule_Id = Schedule_Id;
END$$

CREATE OR REPLACE PROCEDURE Schedules_GetSchedules(IN IncludeInactive_Indicator CHAR(1))
BEGIN
    SELECT s.* FROM Schedules_Extended s
     WHERE IncludeInactive_Indicator = 'Y' OR s.Active_Indicator = 'Y'
     ORDER BY s.Schedule_Name;
END$$

DELIMITER ;

CREATE VIEW Schedules_Extended AS
SELECT s.Schedule_Id, s.Schedule_Name, s.Schedule_Configuration, s.Active_Indicator,
       (SELECT COUNT(*) FROM Jobs j WHERE j.Schedule_Id = s.Schedule_Id AND j.JobState_Code <> 'D') AS Active_Job_Count
  FROM Schedules s;
