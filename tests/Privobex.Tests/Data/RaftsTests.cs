/*
 * Checks the raft tables through the DB helpers. Items are keyed by raft, type code and name.
 * Writing the same key again overwrites the content and modified date. Variables are overwritten
 * per name, and a null type with a null value removes one. Legacy content, set up here with a
 * direct SQL insert, can be read and then deleted in one call. Renaming a raft and reusing its
 * name are also covered, and deleting the raft removes its items.
 */
using System;
using System.Linq;
using System.Text;
using MySqlConnector;
using Privobex.Data;
using Privobex.Otter.Data;
using Xunit;

namespace Privobex.Tests.Data
{
    public class RaftsTests
    {
        [Fact]
        public void RaftsKeepItemsOfEachTypeVariablesAndLegacyContent()
        {
            var raftId = DB.Rafts_CreateOrUpdateRaft("db8 raft", null, "<Raft/>");
            try
            {
                var modified = new DateTime(2026, 3, 4, 5, 6, 7);
                DB.Rafts_CreateOrUpdateRaftItem(raftId, "O", "deploy", modified.AddDays(-1), Encoding.UTF8.GetBytes("old"));
                // Same raft, type and name as the line above, so this replaces the old content and
                // date.
                DB.Rafts_CreateOrUpdateRaftItem(raftId, "O", "deploy", modified, Encoding.UTF8.GetBytes("plan"));
                DB.Rafts_CreateOrUpdateRaftItem(raftId, "S", "run.sh", null, Encoding.UTF8.GetBytes("echo"));
                // Items come back grouped by type code, O before S.
                Assert.Equal(new[] { "O deploy", "S run.sh" }, DB.Rafts_GetRaftItems(raftId).Select(i => i.RaftItemType_Code + " " + i.RaftItem_Name));
                Assert.Equal("run.sh", DB.Rafts_GetRaftItems(raftId, "S").Single().RaftItem_Name);
                var item = DB.Rafts_GetRaftItem(raftId, "O", "deploy");
                Assert.Equal(new object[] { "plan", modified }, new object[] { Encoding.UTF8.GetString(item.Content_Bytes), item.Modified_Date });

                DB.Rafts_CreateOrUpdateRaftVariable(raftId, "Target", "S", "one");
                DB.Rafts_CreateOrUpdateRaftVariable(raftId, "Target", "S", "two");
                DB.Rafts_CreateOrUpdateRaftVariable(raftId, "Gone", "V", "@(1)");
                // A null type and a null value remove Gone, so only Target is left, with its last
                // value.
                DB.Rafts_CreateOrUpdateRaftVariable(raftId, "Gone", null, null);
                Assert.Equal(new[] { "Target=two" }, DB.Rafts_GetRaftVariables(raftId).Select(v => v.Variable_Name + "=" + v.Variable_Value));

                // The legacy row is written with plain SQL through the test connection string, to
                // set up content that Rafts_GetOrDeleteLegacyContent can then read.
                using (var connection = new MySqlConnection(SqlServerDatabaseContext.ConnectionString))
                using (var command = new MySqlCommand("INSERT INTO RaftContents (Raft_Id, Content_Bytes) VALUES (@id, @bytes)", connection))
                {
                    connection.Open();
                    command.Parameters.AddWithValue("@id", raftId);
                    command.Parameters.AddWithValue("@bytes", new byte[] { 1, 2, 3 });
                    command.ExecuteNonQuery();
                }
                // Without the flag the content is only read, so the next call still finds it.
                Assert.Equal(new byte[] { 1, 2, 3 }, DB.Rafts_GetOrDeleteLegacyContent(raftId));
                // With the flag true the content is returned and removed, so the call after it
                // returns null.
                Assert.Equal(new byte[] { 1, 2, 3 }, DB.Rafts_GetOrDeleteLegacyContent(raftId, (YNIndicator)true));
                Assert.Null(DB.Rafts_GetOrDeleteLegacyContent(raftId));

                DB.Rafts_CreateOrUpdateRaft("db8 raft renamed", null, "<Raft/>", raftId);
                Assert.Equal("db8 raft renamed", DB.Rafts_GetRaft(raftId).Raft_Name);
                // Creating a raft without an id under a name that is already taken must fail.
                Assert.ThrowsAny<Exception>(() => DB.Rafts_CreateOrUpdateRaft("db8 raft renamed", null, "<Raft/>"));
            }
            finally
            {
                DB.Rafts_DeleteRaft(raftId);
            }
            Assert.Null(DB.Rafts_GetRaft(raftId));
            // Deleting the raft removes its items as well.
            Assert.Empty(DB.Rafts_GetRaftItems(raftId));
        }
    }
}
