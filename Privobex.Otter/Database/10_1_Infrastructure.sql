-- Infrastructure: hosts, servers (their configurations and packages), server roles (and their dependencies),
-- environments (nested), and the memberships of servers in roles and environments.
-- CSV arguments are comma lists of ids that replace the memberships; XML arguments are stored as they come.
-- Procedure parameters carry the wrappers' names, so columns are always written with their table alias.
-- The *_Extended views join tables of later files and are created in 90_Views.sql.

CREATE TABLE Hosts (
    Host_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Host_Name VARCHAR(50) NOT NULL,
    Host_Configuration LONGTEXT NULL,
    CONSTRAINT UQ__Hosts__Host_Name UNIQUE (Host_Name)
);

CREATE TABLE Servers (
    Server_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Host_Id INT NULL,
    Raft_Id INT NULL,
    ServerStatus_Code VARCHAR(5) NOT NULL DEFAULT 'UNKWN',
    Server_Name VARCHAR(50) NOT NULL,
    RoutineExecutionType_Code CHAR(1) NULL,
    Agent_Configuration LONGTEXT NULL,
    Active_Indicator CHAR(1) NOT NULL DEFAULT 'Y',
    CollectOperations_Csv LONGTEXT NULL,
    CONSTRAINT UQ__Servers__Server_Name UNIQUE (Server_Name),
    CONSTRAINT FK__Servers__Hosts FOREIGN KEY (Host_Id) REFERENCES Hosts (Host_Id)
);

CREATE TABLE ServerRoles (
    ServerRole_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ServerRole_Name VARCHAR(50) NOT NULL,
    Raft_Id INT NULL,
    Description_Text LONGTEXT NULL,
    CollectOperations_Csv LONGTEXT NULL,
    CONSTRAINT UQ__ServerRoles__ServerRole_Name UNIQUE (ServerRole_Name)
);

CREATE TABLE ServerRoleServers (
    ServerRole_Id INT NOT NULL,
    Server_Id INT NOT NULL,
    PRIMARY KEY (ServerRole_Id, Server_Id),
    CONSTRAINT FK__ServerRoleServers__ServerRoles FOREIGN KEY (ServerRole_Id) REFERENCES ServerRoles (ServerRole_Id) ON DELETE CASCADE,
    CONSTRAINT FK__ServerRoleServers__Servers FOREIGN KEY (Server_Id) REFERENCES Servers (Server_Id) ON DELETE CASCADE
);

CREATE TABLE ServerRoleDependencies (
    ServerRole_Id INT NOT NULL,
    DependsOn_ServerRole_Id INT NOT NULL,
    PRIMARY KEY (ServerRole_Id, DependsOn_ServerRole_Id),
    CONSTRAINT FK__ServerRoleDependencies__ServerRoles FOREIGN KEY (ServerRole_Id) REFERENCES ServerRoles (ServerRole_Id) ON DELETE CASCADE,
    CONSTRAINT FK__ServerRoleDependencies__DependsOn FOREIGN KEY (DependsOn_ServerRole_Id) REFERENCES ServerRoles (ServerRole_Id) ON DELETE CASCADE
);

CREATE TABLE Environments (
    Environment_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Environment_Name VARCHAR(50) NOT NULL,
    Parent_Environment_Id INT NULL,
    CONSTRAINT UQ__Environments__Environment_Name UNIQUE (Environment_Name),
    CONSTRAINT FK__Environments__Parent FOREIGN KEY (Parent_Environment_Id) REFERENCES Environments (Environment_Id)
);

CREATE TABLE EnvironmentServers (
    Environment_Id INT NOT NULL,
    Server_Id INT NOT NULL,
    PRIMARY KEY (Environment_Id, Server_Id),
    CONSTRAINT FK__EnvironmentServers__Environments FOREIGN KEY (Environment_Id) REFERENCES Environments (Environment_Id) ON DELETE CASCADE,
    CONSTRAINT FK__EnvironmentServers__Servers FOREIGN KEY (Server_Id) REFERENCES Servers (Server_Id) ON DELETE CASCADE
);

CREATE TABLE ServerConfigurations (
    Server_Id INT NOT NULL,
    ServerConfigurationType_Name VARCHAR(50) NOT NULL,
    ServerConfigurationKey_Name VARCHAR(255) NOT NULL,
    ServerConfiguration_Status_Code CHAR(1) NOT NULL,
    CollectedOn_Execution_Id INT NOT NULL,
    CollectedFor_ServerRole_Id INT NULL,
    RemediatedWith_Job_Id INT NULL,
    ServerConfiguration_Configuration LONGTEXT NULL,
    PRIMARY KEY (Server_Id, ServerConfigurationType_Name, ServerConfigurationKey_Name),
    CONSTRAINT FK__ServerConfigurations__Servers FOREIGN KEY (Server_Id) REFERENCES Servers (Server_Id) ON DELETE CASCADE,
    CONSTRAINT FK__ServerConfigurations__ServerRoles FOREIGN KEY (CollectedFor_ServerRole_Id) REFERENCES ServerRoles (ServerRole_Id) ON DELETE SET NULL
);

CREATE TABLE ServerPackages (
    Server_Id INT NOT NULL,
    PackageType_Name VARCHAR(50) NOT NULL,
    Package_Name VARCHAR(255) NOT NULL,
    Package_Version VARCHAR(50) NOT NULL,
    CollectedOn_Execution_Id INT NULL,
    Url_Text VARCHAR(255) NULL,
    CollectedFor_ServerRole_Id INT NULL,
    PRIMARY KEY (Server_Id, PackageType_Name, Package_Name),
    CONSTRAINT FK__ServerPackages__Servers FOREIGN KEY (Server_Id) REFERENCES Servers (Server_Id) ON DELETE CASCADE,
    CONSTRAINT FK__ServerPackages__ServerRoles FOREIGN KEY (CollectedFor_ServerRole_Id) REFERENCES ServerRoles (ServerRole_Id) ON DELETE SET NULL
);

DELIMITER $$

-- ---------------------------------------------------------------- Hosts

CREATE OR REPLACE PROCEDURE Hosts_CreateOrUpdateHost(IN Host_Name VARCHAR(50), IN Host_Configuration LONGTEXT, INOUT Host_Id INT)
BEGIN
    IF Host_Id IS NULL THEN
        INSERT INTO Hosts (Host_Name, Host_Configuration) VALUES (Host_Name, Host_Configuration);
        SET Host_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Hosts h SET h.Host_Name = Host_Name, h.Host_Configuration = Host_Configuration WHERE h.Host_Id = Host_Id;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE Hosts_DeleteHost(IN Host_Id INT)
BEGIN
    DELETE h FROM Hosts h WHERE h.Host_Id = Host_Id;
END$$

CREATE OR REPLACE PROCEDURE Hosts_GetHost(IN Host_Id INT)
BEGIN
    SELECT h.* FROM Hosts h WHERE h.Host_Id = Host_Id;
END$$

CREATE OR REPLACE PROCEDURE Hosts_GetHosts()
BEGIN
    SELECT h.* FROM Hosts h ORDER BY h.Host_Name;
END$$

-- ---------------------------------------------------------------- Servers

CREATE OR REPLACE PROCEDURE Servers_CreateOrUpdateServer(
    IN Server_Name VARCHAR(50), IN RoutineExecutionType_Code CHAR(1), IN Host_Id INT, IN ServerRoleIds_Csv LONGTEXT,
    IN EnvironmentIds_Csv LONGTEXT, IN Agent_Configuration LONGTEXT, IN Raft_Id INT, IN Active_Indicator CHAR(1),
    IN CollectOperations_Csv LONGTEXT, INOUT Server_Id INT)
BEGIN
    IF Server_Id IS NULL THEN
        INSERT INTO Servers (Server_Name, RoutineExecutionType_Code, Host_Id, Agent_Configuration, Raft_Id, Active_Indicator, CollectOperations_Csv)
        VALUES (Server_Name, RoutineExecutionType_Code, Host_Id, Agent_Configuration, Raft_Id, COALESCE(Active_Indicator, 'Y'), CollectOperations_Csv);
        SET Server_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Servers s
           SET s.Server_Name = Server_Name, s.RoutineExecutionType_Code = RoutineExecutionType_Code, s.Host_Id = Host_Id,
               s.Agent_Configuration = Agent_Configuration, s.Raft_Id = Raft_Id,
               s.Active_Indicator = COALESCE(Active_Indicator, s.Active_Indicator), s.CollectOperations_Csv = CollectOperations_Csv
         WHERE s.Server_Id = Server_Id;
        DELETE t FROM ServerRoleServers t WHERE t.Server_Id = Server_Id;
        DELETE t FROM EnvironmentServers t WHERE t.Server_Id = Server_Id;
    END IF;

    INSERT INTO ServerRoleServers (ServerRole_Id, Server_Id)
    SELECT r.ServerRole_Id, Server_Id FROM ServerRoles r WHERE FIND_IN_SET(r.ServerRole_Id, REPLACE(ServerRoleIds_Csv, ' ', '')) > 0;
    INSERT INTO EnvironmentServers (Environment_Id, Server_Id)
    SELECT e.Environment_Id, Server_Id FROM Environments e WHERE FIND_IN_SET(e.Environment_Id, REPLACE(EnvironmentIds_Csv, ' ', '')) > 0;
END$$

CREATE OR REPLACE PROCEDURE Servers_DeleteServer(IN Server_Id INT)
BEGIN
    DELETE s FROM Servers s WHERE s.Server_Id = Server_Id;
END$$

-- a server, its configurations, its environments and its roles
CREATE OR REPLACE PROCEDURE Servers_GetServer(IN Server_Id INT)
BEGIN
    SELECT s.* FROM Servers_Extended s WHERE s.Server_Id = Server_Id;
    SELECT c.* FROM ServerConfigurations_Extended c WHERE c.Server_Id = Server_Id
     ORDER BY c.ServerConfigurationType_Name, c.ServerConfigurationKey_Name;
    SELECT e.* FROM Environments_Extended e JOIN EnvironmentServers t ON t.Environment_Id = e.Environment_Id
     WHERE t.Server_Id = Server_Id ORDER BY e.Environment_Name;
    SELECT r.* FROM ServerRoles_Extended r JOIN ServerRoleServers t ON t.ServerRole_Id = r.ServerRole_Id
     WHERE t.Server_Id = Server_Id ORDER BY r.ServerRole_Name;
END$$

CREATE OR REPLACE PROCEDURE Servers_GetServerByName(IN Server_Name VARCHAR(50))
BEGIN
    CALL Servers_GetServer((SELECT s.Server_Id FROM Servers s WHERE s.Server_Name = Server_Name));
END$$

CREATE OR REPLACE PROCEDURE Servers_GetServers(IN IncludeInactive_Indicator CHAR(1))
BEGIN
    SELECT s.* FROM Servers_Extended s
     WHERE s.Active_Indicator = 'Y' OR IncludeInactive_Indicator = 'Y'
     ORDER BY s.Server_Name;
END$$

CREATE OR REPLACE PROCEDURE Servers_GetServersByRoleName(IN ServerRole_Name VARCHAR(50))
BEGIN
    SELECT s.* FROM Servers_Extended s
      JOIN ServerRoleServers t ON t.Server_Id = s.Server_Id
      JOIN ServerRoles r ON r.ServerRole_Id = t.ServerRole_Id
     WHERE r.ServerRole_Name = ServerRole_Name
     ORDER BY s.Server_Name;
END$$

-- the servers that have the role and are in the environment (either filter may be NULL), and their memberships
CREATE OR REPLACE PROCEDURE Servers_SearchServers(IN Has_ServerRole_Id INT, IN In_Environment_Id INT)
BEGIN
    CREATE OR REPLACE TEMPORARY TABLE FoundServers (Server_Id INT NOT NULL PRIMARY KEY)
    SELECT s.Server_Id FROM Servers s
     WHERE (Has_ServerRole_Id IS NULL OR EXISTS (SELECT 1 FROM ServerRoleServers t WHERE t.Server_Id = s.Server_Id AND t.ServerRole_Id = Has_ServerRole_Id))
       AND (In_Environment_Id IS NULL OR EXISTS (SELECT 1 FROM EnvironmentServers t WHERE t.Server_Id = s.Server_Id AND t.Environment_Id = In_Environment_Id));

    SELECT s.* FROM Servers_Extended s JOIN FoundServers f ON f.Server_Id = s.Server_Id ORDER BY s.Server_Name;
    SELECT t.* FROM ServerRoleServers t JOIN FoundServers f ON f.Server_Id = t.Server_Id;
    SELECT t.* FROM EnvironmentServers t JOIN FoundServers f ON f.Server_Id = t.Server_Id;
    DROP TEMPORARY TABLE FoundServers;
END$$

CREATE OR REPLACE PROCEDURE Servers_UpdateServerStatus(IN Server_Id INT, IN ServerStatus_Code VARCHAR(5))
BEGIN
    UPDATE Servers s SET s.ServerStatus_Code = ServerStatus_Code WHERE s.Server_Id = Server_Id;
END$$

-- ---------------------------------------------------------------- Server configurations

CREATE OR REPLACE PROCEDURE Servers_CreateOrUpdateConfiguration(
    IN Server_Id INT, IN ServerConfigurationType_Name VARCHAR(50), IN ServerConfigurationKey_Name VARCHAR(255),
    IN CollectedOn_Execution_Id INT, IN CollectedFor_ServerRole_Id INT, IN ServerConfiguration_Status_Code CHAR(1),
    IN ServerConfiguration_Configuration LONGTEXT)
BEGIN
    IF EXISTS (SELECT 1 FROM ServerConfigurations c WHERE c.Server_Id = Server_Id
                  AND c.ServerConfigurationType_Name = ServerConfigurationType_Name AND c.ServerConfigurationKey_Name = ServerConfigurationKey_Name) THEN
        UPDATE ServerConfigurations c
           SET c.CollectedOn_Execution_Id = CollectedOn_Execution_Id, c.CollectedFor_ServerRole_Id = CollectedFor_ServerRole_Id,
               c.ServerConfiguration_Status_Code = ServerConfiguration_Status_Code, c.ServerConfiguration_Configuration = ServerConfiguration_Configuration
         WHERE c.Server_Id = Server_Id AND c.ServerConfigurationType_Name = ServerConfigurationType_Name
           AND c.ServerConfigurationKey_Name = ServerConfigurationKey_Name;
    ELSE
        INSERT INTO ServerConfigurations (Server_Id, ServerConfigurationType_Name, ServerConfigurationKey_Name, ServerConfiguration_Status_Code,
                                          CollectedOn_Execution_Id, CollectedFor_ServerRole_Id, ServerConfiguration_Configuration)
        VALUES (Server_Id, ServerConfigurationType_Name, ServerConfigurationKey_Name, ServerConfiguration_Status_Code,
                CollectedOn_Execution_Id, CollectedFor_ServerRole_Id, ServerConfiguration_Configuration);
    END IF;
END$$

CREATE OR REPLACE PROCEDURE Servers_SetConfigurationStatus(
    IN Server_Id INT, IN ServerConfigurationType_Name VARCHAR(50), IN ServerConfigurationKey_Name VARCHAR(255), IN ServerConfiguration_Status_Code CHAR(1))
BEGIN
    UPDATE ServerConfigurations c SET c.ServerConfiguration_Status_Code = ServerConfiguration_Status_Code
     WHERE c.Server_Id = Server_Id AND c.ServerConfigurationType_Name = ServerConfigurationType_Name
       AND c.ServerConfigurationKey_Name = ServerConfigurationKey_Name;
END$$

-- the server's configurations that the given execution did not collect (all of them when it is NULL) become Unknown
CREATE OR REPLACE PROCEDURE Servers_SetUnknownConfiguration(IN Server_Id INT, IN CollectedOn_Execution_Id INT)
BEGIN
    UPDATE ServerConfigurations c SET c.ServerConfiguration_Status_Code = 'U'
     WHERE c.Server_Id = Server_Id AND (CollectedOn_Execution_Id IS NULL OR c.CollectedOn_Execution_Id <> CollectedOn_Execution_Id);
END$$

CREATE OR REPLACE PROCEDURE ServerConfigurations_GetConfiguration(
    IN Server_Id INT, IN ServerConfigurationType_Name VARCHAR(50), IN ServerConfigurationKey_Name VARCHAR(255))
BEGIN
    SELECT c.* FROM ServerConfigurations_Extended c
     WHERE c.Server_Id = Server_Id AND c.ServerConfigurationType_Name = ServerConfigurationType_Name
       AND c.ServerConfigurationKey_Name = ServerConfigurationKey_Name;
END$$

-- ---------------------------------------------------------------- Server packages

CREATE OR REPLACE PROCEDURE ServerPackages_CreateOrUpdatePackage(
    IN Server_Id INT, IN PackageType_Name VARCHAR(50), IN Package_Name VARCHAR(255), IN Package_Version VARCHAR(50),
    IN CollectedOn_Execution_Id INT, IN Url_Text VARCHAR(255), IN CollectedFor_ServerRole_Id INT)
BEGIN
    IF EXISTS (SELECT 1 FROM ServerPackages p WHERE p.Server_Id = Server_Id AND p.PackageType_Name = PackageType_Name AND p.Package_Name = Package_Name) THEN
        UPDATE ServerPackages p
           SET p.Package_Version = Package_Version, p.CollectedOn_Execution_Id = CollectedOn_Execution_Id,
               p.Url_Text = Url_Text, p.CollectedFor_ServerRole_Id = CollectedFor_ServerRole_Id
         WHERE p.Server_Id = Server_Id AND p.PackageType_Name = PackageType_Name AND p.Package_Name = Package_Name;
    ELSE
        INSERT INTO ServerPackages (Server_Id, PackageType_Name, Package_Name, Package_Version, CollectedOn_Execution_Id, Url_Text, CollectedFor_ServerRole_Id)
        VALUES (Server_Id, PackageType_Name, Package_Name, Package_Version, CollectedOn_Execution_Id, Url_Text, CollectedFor_ServerRole_Id);
    END IF;
END$$

-- each filter that is NULL matches every package
CREATE OR REPLACE PROCEDURE ServerPackages_DeletePackages(IN Server_Id INT, IN PackageType_Name VARCHAR(50), IN Package_Name VARCHAR(255), IN Package_Version VARCHAR(50))
BEGIN
    DELETE p FROM ServerPackages p
     WHERE (Server_Id IS NULL OR p.Server_Id = Server_Id) AND (PackageType_Name IS NULL OR p.PackageType_Name = PackageType_Name)
       AND (Package_Name IS NULL OR p.Package_Name = Package_Name) AND (Package_Version IS NULL OR p.Package_Version = Package_Version);
END$$

CREATE OR REPLACE PROCEDURE ServerPackages_GetPackages(IN Server_Id INT, IN PackageType_Name VARCHAR(50), IN Package_Name VARCHAR(255), IN Package_Version VARCHAR(50))
BEGIN
    SELECT p.* FROM ServerPackages_Extended p
     WHERE (Server_Id IS NULL OR p.Server_Id = Server_Id) AND (PackageType_Name IS NULL OR p.PackageType_Name = PackageType_Name)
       AND (Package_Name IS NULL OR p.Package_Name = Package_Name) AND (Package_Version IS NULL OR p.Package_Version = Package_Version)
     ORDER BY p.Server_Name, p.PackageType_Name, p.Package_Name;
END$$

-- ---------------------------------------------------------------- Server roles

CREATE OR REPLACE PROCEDURE ServerRoles_CreateOrUpdateServerRole(
    IN ServerRole_Name VARCHAR(50), IN Description_Text LONGTEXT, IN Raft_Id INT, IN ServerIds_Csv LONGTEXT,
    IN DependsOnServerRoleIds_Csv LONGTEXT, IN CollectOperations_Csv LONGTEXT, INOUT ServerRole_Id INT)
BEGIN
    IF ServerRole_Id IS NULL THEN
        INSERT INTO ServerRoles (ServerRole_Name, Description_Text, Raft_Id, CollectOperations_Csv)
        VALUES (ServerRole_Name, Description_Text, Raft_Id, CollectOperations_Csv);
        SET ServerRole_Id = LAST_INSERT_ID();
    ELSE
        UPDATE ServerRoles r
           SET r.ServerRole_Name = ServerRole_Name, r.Description_Text = Description_Text, r.Raft_Id = Raft_Id,
               r.CollectOperations_Csv = CollectOperations_Csv
         WHERE r.ServerRole_Id = ServerRole_Id;
        DELETE t FROM ServerRoleServers t WHERE t.ServerRole_Id = ServerRole_Id;
        DELETE t FROM ServerRoleDependencies t WHERE t.ServerRole_Id = ServerRole_Id;
    END IF;

    INSERT INTO ServerRoleServers (ServerRole_Id, Server_Id)
    SELECT ServerRole_Id, s.Server_Id FROM Servers s WHERE FIND_IN_SET(s.Server_Id, REPLACE(ServerIds_Csv, ' ', '')) > 0;
    INSERT INTO ServerRoleDependencies (ServerRole_Id, DependsOn_ServerRole_Id)
    SELECT ServerRole_Id, r.ServerRole_Id FROM ServerRoles r WHERE FIND_IN_SET(r.ServerRole_Id, REPLACE(DependsOnServerRoleIds_Csv, ' ', '')) > 0;
END$$

CREATE OR REPLACE PROCEDURE ServerRoles_DeleteServerRole(IN ServerRole_Id INT)
BEGIN
    DELETE r FROM ServerRoles r WHERE r.ServerRole_Id = ServerRole_Id;
END$$

CREATE OR REPLACE PROCEDURE ServerRoles_GetServerRole(IN ServerRole_Id INT)
BEGIN
    SELECT r.* FROM ServerRoles_Extended r WHERE r.ServerRole_Id = ServerRole_Id;
END$$

CREATE OR REPLACE PROCEDURE ServerRoles_GetServerRoles()
BEGIN
    SELECT r.* FROM ServerRoles_Extended r ORDER BY r.ServerRole_Name;
END$$

-- the roles that the role depends on (every dependency when ServerRole_Id is NULL)
CREATE OR REPLACE PROCEDURE ServerRoles_GetServerRoleDependencies(IN ServerRole_Id INT)
BEGIN
    SELECT d.ServerRole_Id, r.ServerRole_Name, d.DependsOn_ServerRole_Id, o.ServerRole_Name AS DependsOn_ServerRole_Name
      FROM ServerRoleDependencies d
      JOIN ServerRoles r ON r.ServerRole_Id = d.ServerRole_Id
      JOIN ServerRoles o ON o.ServerRole_Id = d.DependsOn_ServerRole_Id
     WHERE ServerRole_Id IS NULL OR d.ServerRole_Id = ServerRole_Id
     ORDER BY r.ServerRole_Name, o.ServerRole_Name;
END$$

-- the pairs of a role and an environment that share a server (either filter may be NULL)
CREATE OR REPLACE PROCEDURE ServerRoles_GetServerRolesEnvironments(IN Environment_Id INT, IN ServerRole_Id INT)
BEGIN
    SELECT DISTINCT r.ServerRole_Id, r.ServerRole_Name, e.Environment_Id, e.Environment_Name
      FROM ServerRoles r
      JOIN ServerRoleServers rs ON rs.ServerRole_Id = r.ServerRole_Id
      JOIN EnvironmentServers es ON es.Server_Id = rs.Server_Id
      JOIN Environments e ON e.Environment_Id = es.Environment_Id
     WHERE (Environment_Id IS NULL OR e.Environment_Id = Environment_Id) AND (ServerRole_Id IS NULL OR r.ServerRole_Id = ServerRole_Id)
     ORDER BY r.ServerRole_Name, e.Environment_Name;
END$$

-- the roles that have a server in the environment and the aggregate status (either filter may be NULL)
CREATE OR REPLACE PROCEDURE ServerRoles_SearchServerRoles(IN Environment_Id INT, IN ServerConfiguration_Status_Code CHAR(1))
BEGIN
    SELECT r.* FROM ServerRoles_Extended r
     WHERE (Environment_Id IS NULL OR EXISTS (
               SELECT 1 FROM ServerRoleServers rs JOIN EnvironmentServers es ON es.Server_Id = rs.Server_Id
                WHERE rs.ServerRole_Id = r.ServerRole_Id AND es.Environment_Id = Environment_Id))
       AND (ServerConfiguration_Status_Code IS NULL OR r.Aggregate_ServerConfiguration_Status_Code = ServerConfiguration_Status_Code)
     ORDER BY r.ServerRole_Name;
END$$

-- ---------------------------------------------------------------- Environments

CREATE OR REPLACE PROCEDURE Environments_CreateOrUpdateEnvironment(
    IN Environment_Name VARCHAR(50), IN ServerIds_Csv LONGTEXT, IN Parent_Environment_Id INT, INOUT Environment_Id INT)
BEGIN
    IF Environment_Id IS NULL THEN
        INSERT INTO Environments (Environment_Name, Parent_Environment_Id) VALUES (Environment_Name, Parent_Environment_Id);
        SET Environment_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Environments e SET e.Environment_Name = Environment_Name, e.Parent_Environment_Id = Parent_Environment_Id
         WHERE e.Environment_Id = Environment_Id;
        DELETE t FROM EnvironmentServers t WHERE t.Environment_Id = Environment_Id;
    END IF;

    INSERT INTO EnvironmentServers (Environment_Id, Server_Id)
    SELECT Environment_Id, s.Server_Id FROM Servers s WHERE FIND_IN_SET(s.Server_Id, REPLACE(ServerIds_Csv, ' ', '')) > 0;
END$$

CREATE OR REPLACE PROCEDURE Environments_DeleteEnvironment(IN Environment_Id INT)
BEGIN
    DELETE e FROM Environments e WHERE e.Environment_Id = Environment_Id;
END$$

CREATE OR REPLACE PROCEDURE Environments_GetEnvironment(IN Environment_Id INT)
BEGIN
    SELECT e.* FROM Environments_Extended e WHERE e.Environment_Id = Environment_Id;
END$$

CREATE OR REPLACE PROCEDURE Environments_GetEnvironments()
BEGIN
    SELECT e.* FROM Environments_Extended e ORDER BY e.Environment_Name;
END$$

-- the environments of the given server, of the servers in the given role, of the given execution's server and job,
-- and of the given job (its environments and those of its servers)
CREATE OR REPLACE PROCEDURE Environments_GetEnvironmentsForContext(IN Server_Id INT, IN ServerRole_Id INT, IN Execution_Id INT, IN Job_Id INT)
BEGIN
    SELECT e.* FROM Environments_Extended e
     WHERE e.Environment_Id IN (
            SELECT es.Environment_Id FROM EnvironmentServers es
             WHERE es.Server_Id = Server_Id
                OR es.Server_Id IN (SELECT rs.Server_Id FROM ServerRoleServers rs WHERE rs.ServerRole_Id = ServerRole_Id)
                OR es.Server_Id IN (SELECT p.Server_Id FROM PlanExecutions p WHERE p.Execution_Id = Execution_Id)
                OR es.Server_Id IN (SELECT js.Server_Id FROM JobServers js
                                     WHERE js.Job_Id = Job_Id OR js.Job_Id IN (SELECT p.Job_Id FROM PlanExecutions p WHERE p.Execution_Id = Execution_Id))
            UNION
            SELECT je.Environment_Id FROM JobEnvironments je
             WHERE je.Job_Id = Job_Id OR je.Job_Id IN (SELECT p.Job_Id FROM PlanExecutions p WHERE p.Execution_Id = Execution_Id))
     ORDER BY e.Environment_Name;
END$$

CREATE OR REPLACE PROCEDURE EnvironmentServers_GetEnvironmentServers()
BEGIN
    SELECT t.Environment_Id, t.Server_Id FROM EnvironmentServers t;
END$$

-- ---------------------------------------------------------------- Infrastructure export

-- servers, environments, roles, their memberships, and the variables of servers, environments and roles
CREATE OR REPLACE PROCEDURE Infrastructure_GetInfrastructure()
BEGIN
    SELECT s.* FROM Servers_Extended s ORDER BY s.Server_Name;
    SELECT e.* FROM Environments_Extended e ORDER BY e.Environment_Name;
    SELECT r.* FROM ServerRoles_Extended r ORDER BY r.ServerRole_Name;
    SELECT t.Environment_Id, t.Server_Id FROM EnvironmentServers t;
    SELECT t.ServerRole_Id, t.Server_Id FROM ServerRoleServers t;
    SELECT v.* FROM Variables v
     WHERE v.Server_Id IS NOT NULL OR v.Environment_Id IS NOT NULL OR v.ServerRole_Id IS NOT NULL
     ORDER BY v.Variable_Name;
END$$

DELIMITER ;
