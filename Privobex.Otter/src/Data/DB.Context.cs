/*
 * Exposes a set of stored procedures for API keys, their access logs, configuration values and
 * credentials as typed methods on a database context. Every method builds an array of
 * GenericDbParameter entries (name, DbType, size, direction, value) and hands it, with the
 * procedure name, to an executor inherited from OtterDatabaseContext: ExecuteNonQuery for
 * commands, EnumerateTable or ExecuteTableAsync for row sets, and ExecuteScalarAsync for the async
 * create-or-update calls. Each procedure has a synchronous and an asynchronous method that build
 * identical parameter arrays, so a change to one must be copied to the other. Create-or-update
 * methods send the id as InputOutput and return what the procedure writes back, while single-row
 * getters take the first row of the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Privobex.Data;

namespace Privobex.Otter.Data
{
    public static partial class DB
    {
        public sealed partial class Context : OtterDatabaseContext
        {
            /// <summary>
            /// Creates a context using the base class's default connection handling.
            /// </summary>
            public Context() {}
            /// <summary>
            /// Passes keepConnection straight to the OtterDatabaseContext constructor, which
            /// decides what it controls.
            /// </summary>
            public Context(bool keepConnection) : base(keepConnection) {}

            public int? ApiKeys_CreateOrUpdateApiKey(string ApiKey_Text, string ApiKey_Description, string ApiKey_Configuration, int? ApiKey_Id = null)
            {
                // The id is the last entry and the only InputOutput one, which is why the return
                // statement reads slot 3; inserting a parameter before it would shift that slot in
                // both this method and its async twin.
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Text", DbType.AnsiString, 50, ParameterDirection.Input, ApiKey_Text), new GenericDbParameter("@ApiKey_Description", DbType.String, -1, ParameterDirection.Input, ApiKey_Description), new GenericDbParameter("@ApiKey_Configuration", DbType.Xml, 0, ParameterDirection.Input, ApiKey_Configuration), new GenericDbParameter("@ApiKey_Id", DbType.Int32, 0, ParameterDirection.InputOutput, ApiKey_Id)};
                this.ExecuteNonQuery("ApiKeys_CreateOrUpdateApiKey", _params);
                // A DBNull written back becomes null; otherwise the cast unboxes the object, so it
                // only succeeds if the provider stored a boxed Int32 there.
                return Convert.IsDBNull(_params[3].Value) ? null : (int?)_params[3].Value;
            }
            public Task<int?> ApiKeys_CreateOrUpdateApiKeyAsync(string ApiKey_Text, string ApiKey_Description, string ApiKey_Configuration, int? ApiKey_Id = null)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Text", DbType.AnsiString, 50, ParameterDirection.Input, ApiKey_Text), new GenericDbParameter("@ApiKey_Description", DbType.String, -1, ParameterDirection.Input, ApiKey_Description), new GenericDbParameter("@ApiKey_Configuration", DbType.Xml, 0, ParameterDirection.Input, ApiKey_Configuration), new GenericDbParameter("@ApiKey_Id", DbType.Int32, 0, ParameterDirection.InputOutput, ApiKey_Id)};
                // The trailing 3 points at the same @ApiKey_Id slot that the synchronous version
                // reads, so the two must stay in step if parameters are reordered.
                return this.ExecuteScalarAsync<int?>("ApiKeys_CreateOrUpdateApiKey", _params, 3);
            }
            /// <summary>
            /// Nothing is returned, so a caller cannot tell from this method whether a row matched
            /// the id.
            /// </summary>
            public void ApiKeys_DeleteApiKey(int? ApiKey_Id)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Id", DbType.Int32, 0, ParameterDirection.Input, ApiKey_Id)};
                this.ExecuteNonQuery("ApiKeys_DeleteApiKey", _params);
            }
            public Task ApiKeys_DeleteApiKeyAsync(int? ApiKey_Id)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Id", DbType.Int32, 0, ParameterDirection.Input, ApiKey_Id)};
                // Same single input as the synchronous delete; the returned Task completes when
                // ExecuteNonQueryAsync does.
                return this.ExecuteNonQueryAsync("ApiKeys_DeleteApiKey", _params);
            }
            public Tables.ApiKeyAccessLogs ApiKeys_GetAccessLog(int? ApiKeyAccessLog_Id)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKeyAccessLog_Id", DbType.Int32, 0, ParameterDirection.Input, ApiKeyAccessLog_Id)};
                // Only the first row of the procedure's result is used; if no row matches the id,
                // FirstOrDefault yields the row type's default.
                return this.EnumerateTable<Tables.ApiKeyAccessLogs>("ApiKeys_GetAccessLog", _params).FirstOrDefault();
            }
            public async Task<Tables.ApiKeyAccessLogs> ApiKeys_GetAccessLogAsync(int? ApiKeyAccessLog_Id)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKeyAccessLog_Id", DbType.Int32, 0, ParameterDirection.Input, ApiKeyAccessLog_Id)};
                // Unlike the synchronous getter, this loads the whole result into an IList before
                // taking the first row; the two give the same answer for a single-row result.
                var _result = await this.ExecuteTableAsync<Tables.ApiKeyAccessLogs>("ApiKeys_GetAccessLog", _params).ConfigureAwait(false);
                return _result.FirstOrDefault();
            }
            public IEnumerable<Tables.ApiKeyAccessLogs> ApiKeys_GetAccessLogs(int? ApiKey_Id, int? Log_Count)
            {
                // Neither argument is checked here, so a null ApiKey_Id or Log_Count goes to the
                // procedure as it is and the procedure decides what that means.
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Id", DbType.Int32, 0, ParameterDirection.Input, ApiKey_Id), new GenericDbParameter("@Log_Count", DbType.Int32, 0, ParameterDirection.Input, Log_Count)};
                return this.EnumerateTable<Tables.ApiKeyAccessLogs>("ApiKeys_GetAccessLogs", _params);
            }
            public Task<IList<Tables.ApiKeyAccessLogs>> ApiKeys_GetAccessLogsAsync(int? ApiKey_Id, int? Log_Count)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Id", DbType.Int32, 0, ParameterDirection.Input, ApiKey_Id), new GenericDbParameter("@Log_Count", DbType.Int32, 0, ParameterDirection.Input, Log_Count)};
                // Returns the list produced by ExecuteTableAsync directly rather than awaiting it,
                // so no async state machine is needed.
                return this.ExecuteTableAsync<Tables.ApiKeyAccessLogs>("ApiKeys_GetAccessLogs", _params);
            }
            public Tables.ApiKeys ApiKeys_GetApiKey(int? ApiKey_Id)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Id", DbType.Int32, 0, ParameterDirection.Input, ApiKey_Id)};
                // Same first-row pattern as ApiKeys_GetAccessLog, keyed by the numeric id.
                return this.EnumerateTable<Tables.ApiKeys>("ApiKeys_GetApiKey", _params).FirstOrDefault();
            }
            public async Task<Tables.ApiKeys> ApiKeys_GetApiKeyAsync(int? ApiKey_Id)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Id", DbType.Int32, 0, ParameterDirection.Input, ApiKey_Id)};
                var _result = await this.ExecuteTableAsync<Tables.ApiKeys>("ApiKeys_GetApiKey", _params).ConfigureAwait(false);
                return _result.FirstOrDefault();
            }
            public Tables.ApiKeys ApiKeys_GetApiKeyByName(string ApiKey_Text)
            {
                // The key text uses the same 50-character AnsiString definition as in the create
                // and log procedures; the three must match if the column changes.
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Text", DbType.AnsiString, 50, ParameterDirection.Input, ApiKey_Text)};
                return this.EnumerateTable<Tables.ApiKeys>("ApiKeys_GetApiKeyByName", _params).FirstOrDefault();
            }
            public async Task<Tables.ApiKeys> ApiKeys_GetApiKeyByNameAsync(string ApiKey_Text)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Text", DbType.AnsiString, 50, ParameterDirection.Input, ApiKey_Text)};
                var _result = await this.ExecuteTableAsync<Tables.ApiKeys>("ApiKeys_GetApiKeyByName", _params).ConfigureAwait(false);
                return _result.FirstOrDefault();
            }
            public IEnumerable<Tables.ApiKeys> ApiKeys_GetApiKeys()
            {
                // An empty array is passed rather than null, since the procedure takes no inputs.
                var _params = new GenericDbParameter[] {};
                return this.EnumerateTable<Tables.ApiKeys>("ApiKeys_GetApiKeys", _params);
            }
            public Task<IList<Tables.ApiKeys>> ApiKeys_GetApiKeysAsync()
            {
                var _params = new GenericDbParameter[] {};
                return this.ExecuteTableAsync<Tables.ApiKeys>("ApiKeys_GetApiKeys", _params);
            }
            public void ApiKeys_LogRequest(string ApiKey_Text, DateTime? Request_Date, string Request_Url, string Request_Method, string Request_Ip_Address, int? Response_StatusCode, byte[] Request_Body, byte[] Response_Body)
            {
                // Eight inputs are sent in the procedure's order: the key text identifies the
                // caller, the date goes as DbType.DateTime, the URL as an unbounded AnsiString,
                // and both bodies as byte arrays with DbType.Binary; null arrays or strings are
                // passed through unchanged.
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Text", DbType.AnsiString, 50, ParameterDirection.Input, ApiKey_Text), new GenericDbParameter("@Request_Date", DbType.DateTime, 0, ParameterDirection.Input, Request_Date), new GenericDbParameter("@Request_Url", DbType.AnsiString, -1, ParameterDirection.Input, Request_Url), new GenericDbParameter("@Request_Method", DbType.AnsiString, 5, ParameterDirection.Input, Request_Method), new GenericDbParameter("@Request_Ip_Address", DbType.AnsiString, 20, ParameterDirection.Input, Request_Ip_Address), new GenericDbParameter("@Response_StatusCode", DbType.Int32, 0, ParameterDirection.Input, Response_StatusCode), new GenericDbParameter("@Request_Body", DbType.Binary, -1, ParameterDirection.Input, Request_Body), new GenericDbParameter("@Response_Body", DbType.Binary, -1, ParameterDirection.Input, Response_Body)};
                this.ExecuteNonQuery("ApiKeys_LogRequest", _params);
            }
            public Task ApiKeys_LogRequestAsync(string ApiKey_Text, DateTime? Request_Date, string Request_Url, string Request_Method, string Request_Ip_Address, int? Response_StatusCode, byte[] Request_Body, byte[] Response_Body)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@ApiKey_Text", DbType.AnsiString, 50, ParameterDirection.Input, ApiKey_Text), new GenericDbParameter("@Request_Date", DbType.DateTime, 0, ParameterDirection.Input, Request_Date), new GenericDbParameter("@Request_Url", DbType.AnsiString, -1, ParameterDirection.Input, Request_Url), new GenericDbParameter("@Request_Method", DbType.AnsiString, 5, ParameterDirection.Input, Request_Method), new GenericDbParameter("@Request_Ip_Address", DbType.AnsiString, 20, ParameterDirection.Input, Request_Ip_Address), new GenericDbParameter("@Response_StatusCode", DbType.Int32, 0, ParameterDirection.Input, Response_StatusCode), new GenericDbParameter("@Request_Body", DbType.Binary, -1, ParameterDirection.Input, Request_Body), new GenericDbParameter("@Response_Body", DbType.Binary, -1, ParameterDirection.Input, Response_Body)};
                // Identical parameter list to ApiKeys_LogRequest; only the execution call differs.
                return this.ExecuteNonQueryAsync("ApiKeys_LogRequest", _params);
            }
            public IEnumerable<Tables.Configuration> Configuration_GetValues()
            {
                var _params = new GenericDbParameter[] {};
                // Reads all configuration rows at once; there is no per-key lookup in this
                // context.
                return this.EnumerateTable<Tables.Configuration>("Configuration_GetValues", _params);
            }
            public Task<IList<Tables.Configuration>> Configuration_GetValuesAsync()
            {
                var _params = new GenericDbParameter[] {};
                return this.ExecuteTableAsync<Tables.Configuration>("Configuration_GetValues", _params);
            }
            public void Configuration_SetValue(string Key_Name, string Value_Text)
            {
                // The key is sent as a non-Unicode AnsiString of up to 200 characters, while the
                // value uses DbType.String, which carries Unicode text.
                var _params = new GenericDbParameter[] {new GenericDbParameter("@Key_Name", DbType.AnsiString, 200, ParameterDirection.Input, Key_Name), new GenericDbParameter("@Value_Text", DbType.String, -1, ParameterDirection.Input, Value_Text)};
                this.ExecuteNonQuery("Configuration_SetValue", _params);
            }
            public Task Configuration_SetValueAsync(string Key_Name, string Value_Text)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@Key_Name", DbType.AnsiString, 200, ParameterDirection.Input, Key_Name), new GenericDbParameter("@Value_Text", DbType.String, -1, ParameterDirection.Input, Value_Text)};
                return this.ExecuteNonQueryAsync("Configuration_SetValue", _params);
            }
            /// <summary>
            /// Follows the same InputOutput id pattern as ApiKeys_CreateOrUpdateApiKey, with
            /// Credential_Id in slot 5 of the parameter array.
            /// </summary>
            public int? Credentials_CreateOrUpdateCredential(string Credential_Name, int? Environment_Id, string CredentialType_Name, string Configuration_Xml, YNIndicator? AllowFunctionAccess_Indicator, int? Credential_Id = null)
            {
                // AllowFunctionAccess_Indicator is sent as its ToString() text in a fixed
                // one-character ANSI parameter, or as null when the nullable has no value, so a
                // YNIndicator whose text is a single letter such as Y arrives as "Y".
                // Credential_Name is Unicode while CredentialType_Name is ANSI.
                var _params = new GenericDbParameter[] {new GenericDbParameter("@Credential_Name", DbType.String, 50, ParameterDirection.Input, Credential_Name), new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id), new GenericDbParameter("@CredentialType_Name", DbType.AnsiString, 50, ParameterDirection.Input, CredentialType_Name), new GenericDbParameter("@Configuration_Xml", DbType.Xml, 0, ParameterDirection.Input, Configuration_Xml), new GenericDbParameter("@AllowFunctionAccess_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, AllowFunctionAccess_Indicator.HasValue ? AllowFunctionAccess_Indicator.ToString() : null), new GenericDbParameter("@Credential_Id", DbType.Int32, 0, ParameterDirection.InputOutput, Credential_Id)};
                this.ExecuteNonQuery("Credentials_CreateOrUpdateCredential", _params);
                // Reads back slot 5, the @Credential_Id entry; a DBNull becomes null and any other
                // value is unboxed to int.
                return Convert.IsDBNull(_params[5].Value) ? null : (int?)_params[5].Value;
            }
            public Task<int?> Credentials_CreateOrUpdateCredentialAsync(string Credential_Name, int? Environment_Id, string CredentialType_Name, string Configuration_Xml, YNIndicator? AllowFunctionAccess_Indicator, int? Credential_Id = null)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@Credential_Name", DbType.String, 50, ParameterDirection.Input, Credential_Name), new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id), new GenericDbParameter("@CredentialType_Name", DbType.AnsiString, 50, ParameterDirection.Input, CredentialType_Name), new GenericDbParameter("@Configuration_Xml", DbType.Xml, 0, ParameterDirection.Input, Configuration_Xml), new GenericDbParameter("@AllowFunctionAccess_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, AllowFunctionAccess_Indicator.HasValue ? AllowFunctionAccess_Indicator.ToString() : null), new GenericDbParameter("@Credential_Id", DbType.Int32, 0, ParameterDirection.InputOutput, Credential_Id)};
                // The trailing 5 names the same @Credential_Id slot the synchronous version reads.
                return this.ExecuteScalarAsync<int?>("Credentials_CreateOrUpdateCredential", _params, 5);
            }
            /// <summary>
            /// Unlike ApiKeys_DeleteApiKey, this delete reads a result set and returns its first
            /// Credentials_Extended row, or the default when the procedure returns no rows.
            /// </summary>
            public Tables.Credentials_Extended Credentials_DeleteCredential(int? Credential_Id)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@Credential_Id", DbType.Int32, 0, ParameterDirection.Input, Credential_Id)};
                return this.EnumerateTable<Tables.Credentials_Extended>("Credentials_DeleteCredential", _params).FirstOrDefault();
            }
            public async Task<Tables.Credentials_Extended> Credentials_DeleteCredentialAsync(int? Credential_Id)
            {
                var _params = new GenericDbParameter[] {new GenericDbParameter("@Credential_Id", DbType.Int32, 0, ParameterDirection.Input, Credential_Id)};
                // Materialises the procedure's rows into a list before taking the first, matching
                // the other async single-row getters.
                var _result = await this.ExecuteTableAsync<Tables.Credentials_Extended>("Credentials_DeleteCredential", _params).ConfigureAwait(false);
                return _result.FirstOrDefault();
            }
        }
    }
}
