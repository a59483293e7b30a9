/*
 * Forwards user, group, user-directory, variable and server-status operations to the same-named
 * methods on a new Context(false). A fresh instance is built for each call, so no state is shared
 * between calls at this level. Sequence results are copied with ToList into an IList before
 * returning, while single rows and Outputs objects come back exactly as the context built them.
 * The last three methods are hidden compatibility shims that fill in the newer parameters with
 * fixed values; because they are marked obsolete as errors, newly compiled code cannot call them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Privobex.Otter.Data
{
    public static partial class DB
    {
        /// <summary>
        /// Server_Id and the status code pass through unchanged with no check here, so a null id
        /// reaches the context call as null.
        /// </summary>
        public static void Servers_UpdateServerStatus(int? Server_Id, string ServerStatus_Code)
        {
            new Context(false).Servers_UpdateServerStatus(Server_Id, ServerStatus_Code);
        }

        /// <summary>
        /// The id parameter is optional and last, so callers can leave it out; the int? result is
        /// whatever the context method returns.
        /// </summary>
        public static int? UserDirectories_CreateOrUpdateDirectory(string UserDirectory_Name, string UserDirectory_Configuration, int? UserDirectory_Id = null)
        {
            return new Context(false).UserDirectories_CreateOrUpdateDirectory(UserDirectory_Name, UserDirectory_Configuration, UserDirectory_Id);
        }

        public static void UserDirectories_DeleteDirectory(int? UserDirectory_Id)
        {
            new Context(false).UserDirectories_DeleteDirectory(UserDirectory_Id);
        }

        /// <summary>
        /// ToList enumerates the context's result fully before returning, so the caller gets a List
        /// it can index and walk more than once without going back to the context.
        /// </summary>
        public static IList<Tables.UserDirectories> UserDirectories_GetDirectories()
        {
            return new Context(false).UserDirectories_GetDirectories().ToList();
        }

        /// <summary>
        /// Group membership arrives as a single XML string rather than a collection, and its shape
        /// is not checked here.
        /// </summary>
        public static void Users_CreateOrUpdateGroup(string Group_Name, string Users_Xml)
        {
            new Context(false).Users_CreateOrUpdateGroup(Group_Name, Users_Xml);
        }

        /// <summary>
        /// Group membership travels as one XML string, Groups_Xml, and the change-password
        /// indicator is nullable but must be supplied positionally.
        /// </summary>
        public static void Users_CreateOrUpdateUser(string User_Name, string Display_Name, string Email_Address, string Groups_Xml, Privobex.Data.YNIndicator? ChangePasswordOnLogin_Indicator)
        {
            new Context(false).Users_CreateOrUpdateUser(User_Name, Display_Name, Email_Address, Groups_Xml, ChangePasswordOnLogin_Indicator);
        }

        public static void Users_DeleteGroup(string Group_Name)
        {
            new Context(false).Users_DeleteGroup(Group_Name);
        }

        public static void Users_DeleteUser(string User_Name)
        {
            new Context(false).Users_DeleteUser(User_Name);
        }

        public static IList<Tables.Groups> Users_GetGroups()
        {
            return new Context(false).Users_GetGroups().ToList();
        }

        /// <summary>
        /// Returns an Outputs type rather than a list of table rows, so there is no ToList; the
        /// object is handed back as the context produced it.
        /// </summary>
        public static Outputs.Users_GetUser Users_GetUser(string User_Name)
        {
            return new Context(false).Users_GetUser(User_Name);
        }

        public static Outputs.Users_GetUsers Users_GetUsers()
        {
            return new Context(false).Users_GetUsers();
        }

        public static IList<Tables.Users> Users_GetUsersInGroup(string Group_Name)
        {
            return new Context(false).Users_GetUsersInGroup(Group_Name).ToList();
        }

        public static IList<Tables.Groups> Users_SearchGroups(string Group_Name, Privobex.Data.YNIndicator? PerformWildcardSearch_Indicator)
        {
            return new Context(false).Users_SearchGroups(Group_Name, PerformWildcardSearch_Indicator).ToList();
        }

        public static IList<Tables.Users> Users_SearchUsers(string User_Name, string Display_Name, string Email_Address, Privobex.Data.YNIndicator? PerformWildcardSearch_Indicator)
        {
            return new Context(false).Users_SearchUsers(User_Name, Display_Name, Email_Address, PerformWildcardSearch_Indicator).ToList();
        }

        /// <summary>
        /// Password and salt are passed as separate byte arrays, exactly as given, and nothing here
        /// hashes or combines them. The clear-change-password indicator defaults to null when
        /// omitted.
        /// </summary>
        public static void Users_SetPassword(string User_Name, byte[] Password_Bytes, byte[] Salt_Bytes, Privobex.Data.YNIndicator? ClearChangePasswordOnLogin_Indicator = null)
        {
            new Context(false).Users_SetPassword(User_Name, Password_Bytes, Salt_Bytes, ClearChangePasswordOnLogin_Indicator);
        }

        /// <summary>
        /// The value is sent as bytes alongside a separate ValueType_Code. The five scope ids all
        /// default to null, and Variable_Id comes last, so positional calls that stop early leave
        /// it null.
        /// </summary>
        public static int? Variables_CreateOrUpdateVariable(string Variable_Name, string ValueType_Code, byte[] Variable_Value, int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null, Privobex.Data.YNIndicator? Sensitive_Indicator = null, Privobex.Data.YNIndicator? EvaluateVariables_Indicator = null, int? Variable_Id = null)
        {
            return new Context(false).Variables_CreateOrUpdateVariable(Variable_Name, ValueType_Code, Variable_Value, Server_Id, Environment_Id, ServerRole_Id, Job_Id, Host_Id, Sensitive_Indicator, EvaluateVariables_Indicator, Variable_Id);
        }

        public static void Variables_DeleteVariable(int? Variable_Id)
        {
            new Context(false).Variables_DeleteVariable(Variable_Id);
        }

        public static Tables.Variables Variables_GetVariable(int? Variable_Id)
        {
            return new Context(false).Variables_GetVariable(Variable_Id);
        }

        public static IList<Tables.Variables> Variables_GetVariables(Privobex.Data.YNIndicator? IncludeJobVariables_Indicator = null)
        {
            return new Context(false).Variables_GetVariables(IncludeJobVariables_Indicator).ToList();
        }

        /// <summary>
        /// Variable_Name and both YNIndicator switches default to null like the scope ids, and all
        /// eight values reach the context in their declared order.
        /// </summary>
        public static IList<Tables.Variables> Variables_GetVariablesAccessibleFromScope(int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null, string Variable_Name = null, Privobex.Data.YNIndicator? ExpandRolesAndEnvironments_Indicator = null, Privobex.Data.YNIndicator? IncludeSystemVariables_Indicator = null)
        {
            return new Context(false).Variables_GetVariablesAccessibleFromScope(Server_Id, Environment_Id, ServerRole_Id, Job_Id, Host_Id, Variable_Name, ExpandRolesAndEnvironments_Indicator, IncludeSystemVariables_Indicator).ToList();
        }

        public static IList<Tables.Variables> Variables_GetVariablesForScope(int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null)
        {
            return new Context(false).Variables_GetVariablesForScope(Server_Id, Environment_Id, ServerRole_Id, Job_Id, Host_Id).ToList();
        }
        /// <summary>
        /// Error-level Obsolete makes any compiled call to this overload fail, and EditorBrowsable
        /// hides it from completion lists. It fills the newer Sensitive and EvaluateVariables
        /// parameters with false and discards the int? result, returning void.
        /// </summary>
        [Obsolete(ShimMessage, true), EditorBrowsable(EditorBrowsableState.Never)]
        public static void Variables_CreateOrUpdateVariable(string Variable_Name, string ValueType_Code, byte[] Variable_Value, int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null, int? Variable_Id = null)
        {
            new Context(false).Variables_CreateOrUpdateVariable(Variable_Name, ValueType_Code, Variable_Value, Server_Id, Environment_Id, ServerRole_Id, Job_Id, Host_Id, false, false, Variable_Id);
        }
        /// <summary>
        /// Follows the same shim pattern, passing null for IncludeSystemVariables_Indicator, the
        /// one parameter this older signature lacks.
        /// </summary>
        [Obsolete(ShimMessage, true), EditorBrowsable(EditorBrowsableState.Never)]
        public static IList<Tables.Variables> Variables_GetVariablesAccessibleFromScope(int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null, string Variable_Name = null, Privobex.Data.YNIndicator? ExpandRolesAndEnvironments_Indicator = null)
        {
            return new Context(false).Variables_GetVariablesAccessibleFromScope(Server_Id, Environment_Id, ServerRole_Id, Job_Id, Host_Id, Variable_Name, ExpandRolesAndEnvironments_Indicator, null).ToList();
        }
        /// <summary>
        /// ShimMessage is declared in the other part of this partial class. Every parameter is
        /// required here, and the call passes null for the description, dependency CSV and
        /// collect-operations CSV that the newer overload added.
        /// </summary>
        [Obsolete(ShimMessage, true), EditorBrowsable(EditorBrowsableState.Never)]
        public static int? ServerRoles_CreateOrUpdateServerRole(string ServerRole_Name, int? Raft_Id, string ServerIds_Csv, int? ServerRole_Id)
        {
            return new Context(false).ServerRoles_CreateOrUpdateServerRole(ServerRole_Name, null, Raft_Id, ServerIds_Csv, null, null, ServerRole_Id);
        }
    }
}
