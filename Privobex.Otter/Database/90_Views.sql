-- The *_Extended views of servers, roles, environments, configurations, packages and log messages; they join tables
-- of several files (rafts, jobs, executions), so they load last.
-- Configuration status of a set of configurations: Drifted when one is drifted, Current when there are some and all are
-- current, else Unknown. A server's conflated status is Disabled when inactive and Error when its status is ERROR.
-- Remediation columns that no procedure here sets stay 'N' or NULL.

CREATE VIEW Servers_Extended AS
SELECT s.Server_Id, s.Host_Id, s.Raft_Id, s.ServerStatus_Code, s.Server_Name, s.RoutineExecutionType_Code,
       s.Agent_Configuration, s.Active_Indicator, s.CollectOperations_Csv,
       CASE WHEN s.Active_Indicator = 'N' THEN 'X'
            WHEN s.ServerStatus_Code = 'ERROR' THEN 'E'
            ELSE (SELECT CASE WHEN SUM(c.ServerConfiguration_Status_Code = 'D') > 0 THEN 'D'
                              WHEN COUNT(*) > 0 AND SUM(c.ServerConfiguration_Status_Code <> 'C') = 0 THEN 'C' ELSE 'U' END
                    FROM ServerConfigurations c WHERE c.Server_Id = s.Server_Id)
       END AS ServerConfiguration_Status_Code,
       'N' AS AllDriftPendingRemediation_Indicator,
       CAST(NULL AS DATETIME(3)) AS FinalRemediation_Job_Start_Date, CAST(NULL AS INT) AS FinalRemediation_Job_Id,
       h.Host_Name, r.Raft_Name,
       le.Start_Date AS Latest_CollectionRun_Start_Date, le.Execution_Id AS Latest_CollectionRun_Execution_Id,
       le.ExecutionStatus_Code AS Latest_CollectionRun_Execution_Status, le.ExecutionRunState_Code AS Latest_CollectionRun_Execution_RunState
  FROM Servers s
  LEFT JOIN Hosts h ON h.Host_Id = s.Host_Id
  LEFT JOIN Rafts r ON r.Raft_Id = s.Raft_Id
  LEFT JOIN Executions le ON le.Execution_Id = (
        SELECT MAX(p.Execution_Id) FROM PlanExecutions p JOIN Executions x ON x.Execution_Id = p.Execution_Id
         WHERE p.Server_Id = s.Server_Id AND x.ExecutionMode_Code IN ('C', 'E'));

CREATE VIEW ServerRoles_Extended AS
SELECT r.ServerRole_Id, r.ServerRole_Name, r.Description_Text,
       (SELECT COUNT(*) FROM ServerRoleServers rs WHERE rs.ServerRole_Id = r.ServerRole_Id) AS Servers_Count,
       (SELECT COUNT(DISTINCT es.Environment_Id) FROM ServerRoleServers rs JOIN EnvironmentServers es ON es.Server_Id = rs.Server_Id
         WHERE rs.ServerRole_Id = r.ServerRole_Id) AS Environments_Count,
       (SELECT CASE WHEN SUM(c.ServerConfiguration_Status_Code = 'D') > 0 THEN 'D'
                    WHEN COUNT(*) > 0 AND SUM(c.ServerConfiguration_Status_Code <> 'C') = 0 THEN 'C' ELSE 'U' END
          FROM ServerConfigurations c JOIN ServerRoleServers rs ON rs.Server_Id = c.Server_Id
         WHERE rs.ServerRole_Id = r.ServerRole_Id) AS Aggregate_ServerConfiguration_Status_Code,
       CAST(NULL AS CHAR(1)) AS Aggregate_Latest_CollectionRun_ExecutionStatus_Code,
       CAST(NULL AS INT) AS Aggregate_Latest_CollectionRun_Execution_Id,
       CAST(NULL AS DATETIME(3)) AS Aggregate_Latest_CollectionRun_Start_Date,
       'N' AS AllDriftPendingRemediation_Indicator,
       r.Raft_Id, f.Raft_Name, r.CollectOperations_Csv
  FROM ServerRoles r
  LEFT JOIN Rafts f ON f.Raft_Id = r.Raft_Id;

CREATE VIEW Environments_Extended AS
WITH RECURSIVE EnvironmentTree (Root_Id, Environment_Id) AS (
    SELECT e.Environment_Id, e.Environment_Id FROM Environments e
    UNION ALL
    SELECT t.Root_Id, e.Environment_Id FROM Environments e JOIN EnvironmentTree t ON e.Parent_Environment_Id = t.Environment_Id
)
SELECT e.Environment_Id, e.Environment_Name, e.Parent_Environment_Id, p.Environment_Name AS Parent_Environment_Name,
       (SELECT COUNT(DISTINCT rs.ServerRole_Id) FROM EnvironmentServers es JOIN ServerRoleServers rs ON rs.Server_Id = es.Server_Id
         WHERE es.Environment_Id = e.Environment_Id) AS Roles_Count,
       (SELECT COUNT(*) FROM EnvironmentServers es WHERE es.Environment_Id = e.Environment_Id) AS Servers_Count,
       (SELECT CASE WHEN SUM(c.ServerConfiguration_Status_Code = 'D') > 0 THEN 'D'
                    WHEN COUNT(*) > 0 AND SUM(c.ServerConfiguration_Status_Code <> 'C') = 0 THEN 'C' ELSE 'U' END
          FROM ServerConfigurations c JOIN EnvironmentServers es ON es.Server_Id = c.Server_Id
         WHERE es.Environment_Id = e.Environment_Id) AS Aggregate_ServerConfiguration_Status_Code,
       (SELECT CASE WHEN SUM(c.ServerConfiguration_Status_Code = 'D') > 0 THEN 'D'
                    WHEN COUNT(*) > 0 AND SUM(c.ServerConfiguration_Status_Code <> 'C') = 0 THEN 'C' ELSE 'U' END
          FROM ServerConfigurations c WHERE c.Server_Id IN (
                SELECT es.Server_Id FROM EnvironmentServers es JOIN EnvironmentTree t ON t.Environment_Id = es.Environment_Id
                 WHERE t.Root_Id = e.Environment_Id)) AS Descendants_Aggregate_ServerConfiguration_Status_Code
  FROM Environments e
  LEFT JOIN Environments p ON p.Environment_Id = e.Parent_Environment_Id;

CREATE VIEW ServerConfigurations_Extended AS
SELECT c.Server_Id, c.ServerConfigurationType_Name, c.ServerConfigurationKey_Name, c.ServerConfiguration_Status_Code,
       c.CollectedOn_Execution_Id, c.CollectedFor_ServerRole_Id, c.RemediatedWith_Job_Id, c.ServerConfiguration_Configuration,
       s.Server_Name, r.ServerRole_Name, j.Job_Name AS RemediatedWith_Job_Name, j.Start_Date AS RemediatedWith_Job_Start_Date,
       x.Start_Date AS CollectedOn_Execution_Start_Date
  FROM ServerConfigurations c
  JOIN Servers s ON s.Server_Id = c.Server_Id
  LEFT JOIN ServerRoles r ON r.ServerRole_Id = c.CollectedFor_ServerRole_Id
  LEFT JOIN Jobs j ON j.Job_Id = c.RemediatedWith_Job_Id
  LEFT JOIN Executions x ON x.Execution_Id = c.CollectedOn_Execution_Id;

CREATE VIEW ServerPackages_Extended AS
SELECT p.Server_Id, p.PackageType_Name, p.Package_Name, p.Package_Version, p.Url_Text, p.CollectedOn_Execution_Id,
       s.Server_Name, x.Start_Date AS CollectedOn_Execution_Start_Date, x.End_Date AS CollectedOn_Execution_End_Date,
       p.CollectedFor_ServerRole_Id, r.ServerRole_Name AS CollectedFor_ServerRole_Name
  FROM ServerPackages p
  JOIN Servers s ON s.Server_Id = p.Server_Id
  LEFT JOIN Executions x ON x.Execution_Id = p.CollectedOn_Execution_Id
  LEFT JOIN ServerRoles r ON r.ServerRole_Id = p.CollectedFor_ServerRole_Id;

CREATE VIEW LogMessages_Extended AS
SELECT m.LogMessage_Id, m.Logged_Date, m.Message_Text, m.Category_Name, m.Message_Level, m.Details_Bytes,
       m.ShowNotification_Indicator, m.Server_Id, s.Server_Name, m.Job_Id, j.Job_Name, m.Environment_Id, e.Environment_Name
  FROM LogMessages m
  LEFT JOIN Servers s ON s.Server_Id = m.Server_Id
  LEFT JOIN Jobs j ON j.Job_Id = m.Job_Id
  LEFT JOIN Environments e ON e.Environment_Id = m.Environment_Id;
