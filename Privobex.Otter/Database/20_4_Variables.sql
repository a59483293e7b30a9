-- Configuration variables. A variable belongs to at most one of a server, an environment, a server role, a job or a host;
-- one that belongs to none is global. System variables are those whose name starts with an underscore.
-- Procedure parameters carry the wrappers' names, so columns are always written with their table alias.

CREATE TABLE Variables (
    Variable_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Server_Id INT NULL,
    Environment_Id INT NULL,
    ServerRole_Id INT NULL,
    Job_Id INT NULL,
    Host_Id INT NULL,
    Variable_Name VARCHAR(50) NOT NULL,
    ValueType_Code CHAR(1) NOT NULL,
    Variable_Value LONGBLOB NOT NULL,
    Sensitive_Indicator CHAR(1) NOT NULL DEFAULT 'N',
    EvaluateVariables_Indicator CHAR(1) NOT NULL DEFAULT 'N',
    LegacyFormat_Indicator CHAR(1) NOT NULL DEFAULT 'N',
    CONSTRAINT CK__Variables__OneScope CHECK ((Server_Id IS NOT NULL) + (Environment_Id IS NOT NULL) + (ServerRole_Id IS NOT NULL) + (Job_Id IS NOT NULL) + (Host_Id IS NOT NULL) <= 1),
    CONSTRAINT FK__Variables__Servers FOREIGN KEY (Server_Id) REFERENCES Servers (Server_Id) ON DELETE CASCADE,
    CONSTRAINT FK__Variables__Environments FOREIGN KEY (Environment_Id) REFERENCES Environments (Environment_Id) ON DELETE CASCADE,
    CONSTRAINT FK__Variables__ServerRoles FOREIGN KEY (ServerRole_Id) REFERENCES ServerRoles (ServerRole_Id) ON DELETE CASCADE,
    CONSTRAINT FK__Variables__Jobs FOREIGN KEY (Job_Id) REFERENCES Jobs (Job_Id) ON DELETE CASCADE,
    CONSTRAINT FK__Variables__Hosts FOREIGN KEY (Host_Id) REFERENCES Hosts (Host_Id) ON DELETE CASCADE
);

DELIMITER $$

-- without a Variable_Id, a variable of the same name in the same scope is updated, else one is added
CREATE OR REPLACE PROCEDURE Variables_CreateOrUpdateVariable(
    IN Variable_Name VARCHAR(50), IN ValueType_Code CHAR(1), IN Variable_Value LONGBLOB,
    IN Server_Id INT, IN Environment_Id INT, IN ServerRole_Id INT, IN Job_Id INT, IN Host_Id INT,
    IN Sensitive_Indicator CHAR(1), IN EvaluateVariables_Indicator CHAR(1), INOUT Variable_Id INT)
BEGIN
    IF Variable_Id IS NULL THEN
        SET Variable_Id = (SELECT MIN(v.Variable_Id) FROM Variables v
                            WHERE v.Variable_Name = Variable_Name AND v.Server_Id <=> Server_Id AND v.Environment_Id <=> Environment_Id
                              AND v.ServerRole_Id <=> ServerRole_Id AND v.Job_Id <=> Job_Id AND v.Host_Id <=> Host_Id);
    END IF;
    IF Variable_Id IS NULL THEN
        INSERT INTO Variables (Server_Id, Environment_Id, ServerRole_Id, Job_Id, Host_Id, Variable_Name, ValueType_Code, Variable_Value, Sensitive_Indicator, EvaluateVariables_Indicator)
        VALUES (Server_Id, Environment_Id, ServerRole_Id, Job_Id, Host_Id, Variable_Name, COALESCE(ValueType_Code, 'S'), COALESCE(Variable_Value, ''),
                COALESCE(Sensitive_Indicator, 'N'), COALESCE(EvaluateVariables_Indicator, 'N'));
        SET Variable_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Variables v
           SET v.Server_Id = Server_Id, v.Environment_Id = Environment_Id, v.ServerRole_Id = ServerRole_Id, v.Job_Id = Job_Id, v.Host_Id = Host_Id,
               v.Variable_Name = Variable_Name, v.ValueType_Code = COALESCE(ValueType_Code, v.ValueType_Code), v.Variable_Value = COALESCE(Variable_Value, ''),
               v.Sensitive_Indicator = COALESCE(Sensitive_Indicator, v.Sensitive_Indicator),
               v.EvaluateVariables_Indicator = COALESCE(EvaluateVariables_Indicator, v.EvaluateVariables_Indicator),
               v.LegacyFormat_Indicator = 'N'
         WHERE v.Variable_Id = Variable_Id;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE Variables_DeleteVariable(IN Variable_Id INT)
BEGIN
    DELETE v FROM Variables v WHERE v.Variable_Id = Variable_Id;
END$$

CREATE OR REPLACE PROCEDURE Variables_GetVariable(IN Variable_Id INT)
BEGIN
    SELECT v.* FROM Variables v WHERE v.Variable_Id = Variable_Id;
END$$

CREATE OR REPLACE PROCEDURE Variables_GetVariables(IN IncludeJobVariables_Indicator CHAR(1))
BEGIN
    SELECT v.* FROM Variables v
     WHERE IncludeJobVariables_Indicator = 'Y' OR v.Job_Id IS NULL
     ORDER BY v.Variable_Name, v.Variable_Id;
END$$

-- the variables of exactly this scope (all arguments null: the global variables)
CREATE OR REPLACE PROCEDURE Variables_GetVariablesForScope(IN Server_Id INT, IN Environment_Id INT, IN ServerRole_Id INT, IN Job_Id INT, IN Host_Id INT)
BEGIN
    SELECT v.* FROM Variables v
     WHERE v.Server_Id <=> Server_Id AND v.Environment_Id <=> Environment_Id AND v.ServerRole_Id <=> ServerRole_Id
       AND v.Job_Id <=> Job_Id AND v.Host_Id <=> Host_Id
     ORDER BY v.Variable_Name;
END$$

-- what a scope can see: its own variables and the global ones; with ExpandRolesAndEnvironments_Indicator 'Y' also those of
-- the server's roles, of the server's environments and of the parents of those environments (and of the given environment)
CREATE OR REPLACE PROCEDURE Variables_GetVariablesAccessibleFromScope(
    IN Server_Id INT, IN Environment_Id INT, IN ServerRole_Id INT, IN Job_Id INT, IN Host_Id INT, IN Variable_Name VARCHAR(50),
    IN ExpandRolesAndEnvironments_Indicator CHAR(1), IN IncludeSystemVariables_Indicator CHAR(1))
BEGIN
    WITH RECURSIVE ScopeEnvironments (Environment_Id) AS (
        SELECT es.Environment_Id FROM EnvironmentServers es WHERE es.Server_Id = Server_Id AND ExpandRolesAndEnvironments_Indicator = 'Y'
        UNION
        SELECT e.Parent_Environment_Id FROM Environments e
         WHERE e.Environment_Id = Environment_Id AND e.Parent_Environment_Id IS NOT NULL AND ExpandRolesAndEnvironments_Indicator = 'Y'
        UNION
        SELECT e.Parent_Environment_Id FROM Environments e JOIN ScopeEnvironments se ON se.Environment_Id = e.Environment_Id
         WHERE e.Parent_Environment_Id IS NOT NULL
    )
    SELECT v.* FROM Variables v
     WHERE (Variable_Name IS NULL OR v.Variable_Name = Variable_Name)
       AND (IncludeSystemVariables_Indicator = 'Y' OR v.Variable_Name NOT LIKE '\_%')
       AND ((v.Server_Id IS NULL AND v.Environment_Id IS NULL AND v.ServerRole_Id IS NULL AND v.Job_Id IS NULL AND v.Host_Id IS NULL)
            OR v.Server_Id = Server_Id OR v.Environment_Id = Environment_Id OR v.ServerRole_Id = ServerRole_Id
            OR v.Job_Id = Job_Id OR v.Host_Id = Host_Id
            OR v.Environment_Id IN (SELECT se.Environment_Id FROM ScopeEnvironments se)
            OR (ExpandRolesAndEnvironments_Indicator = 'Y'
                AND v.ServerRole_Id IN (SELECT rs.ServerRole_Id FROM ServerRoleServers rs WHERE rs.Server_Id = Server_Id)))
     ORDER BY v.Variable_Name, v.Variable_Id;
END$$

DELIMITER ;
