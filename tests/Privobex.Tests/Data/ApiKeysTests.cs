/*
 * Checks the API key procedures against the database behind DB: creating a key, reading it by id
 * and by name, logging requests, reading the logs back, updating, the unique-text rule and
 * deleting. Names and texts start with db9 so that its rows can be told apart from other tests'
 * rows.
 */
using System;
using System.Linq;
using Privobex.Otter.Data;
using Xunit;

namespace Privobex.Tests.Data
{
    public class ApiKeysTests
    {
        [Fact]
        public void ApiKeysAndTheirLoggedRequestsAreReadBack()
        {
            var keyId = DB.ApiKeys_CreateOrUpdateApiKey("db9-key", "for tests", "<ApiKey/>");
            Assert.Equal("for tests", DB.ApiKeys_GetApiKey(keyId).ApiKey_Description);
            Assert.Equal(keyId, DB.ApiKeys_GetApiKeyByName("db9-key").ApiKey_Id);

            var date = new DateTime(2026, 1, 2, 3, 4, 5);
            // The three requests are one minute apart. Only the first has bodies, and the last
            // uses an IPv4-mapped IPv6 address, so a long address must be stored whole.
            DB.ApiKeys_LogRequest("db9-key", date, "/api/a", "POST", "127.0.0.1", 200, new byte[] { 1, 2 }, new byte[] { 3 });
            DB.ApiKeys_LogRequest("db9-key", date.AddMinutes(1), "/api/b", "GET", "127.0.0.1", 404, null, null);
            DB.ApiKeys_LogRequest("db9-key", date.AddMinutes(2), "/api/c", "OPTIONS", "::ffff:192.168.100.200", 204, null, null);
            // A limit of 1 returns /api/c, the latest at date + 2 minutes, so the logs come back
            // newest first; with null there is no limit, and Last() is the oldest, /api/a.
            var latest = DB.ApiKeys_GetAccessLogs(keyId, 1).Single();
            Assert.Equal(new[] { "/api/c", "OPTIONS", "::ffff:192.168.100.200" }, new[] { latest.Request_Url, latest.Request_Method, latest.Request_Ip_Address });
            var first = DB.ApiKeys_GetAccessLogs(keyId, null).Last();
            var read = DB.ApiKeys_GetAccessLog(first.ApiKeyAccessLog_Id);
            Assert.Equal(new object[] { "db9-key", date, "POST", 200 }, new object[] { read.ApiKey_Text, read.Request_Date, read.Request_Method, read.Response_StatusCode });
            Assert.Equal(new byte[] { 1, 2 }, read.Request_Body);

            // Passing keyId updates that key, while the same text without an id must fail as a
            // second key.
            DB.ApiKeys_CreateOrUpdateApiKey("db9-key", "changed", null, keyId);
            Assert.Contains(DB.ApiKeys_GetApiKeys(), k => k.ApiKey_Id == keyId && k.ApiKey_Description == "changed");
            Assert.ThrowsAny<Exception>(() => DB.ApiKeys_CreateOrUpdateApiKey("db9-key", "a second key with the same text", null));
            DB.ApiKeys_DeleteApiKey(keyId);
            Assert.Null(DB.ApiKeys_GetApiKey(keyId));
        }
    }
}
