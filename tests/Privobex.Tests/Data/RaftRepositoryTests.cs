/*
 * Stores a DirectoryRaftRepository configuration in the raft table, pointing it at a fresh
 * temporary folder. It then opens the raft through RaftRepository.OpenRaft by id to write an
 * orchestration plan and a variable. It reopens the raft by name to check that both persisted,
 * that a zip export holds them, and that deleting them empties the raft. The database row and the
 * folder are removed in finally.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Privobex.ExecutionEngine;
using Privobex.Otter.Data;
using Privobex.Otter.Extensibility.RaftRepositories;
using Privobex.Otter.Extensions.RaftRepositories;
using Privobex.Serialization;
using Xunit;

namespace Privobex.Tests.Data
{
    public class RaftRepositoryTests
    {
        [Fact]
        public void ADirectoryRaftOpenedFromTheDatabaseKeepsItemsAndVariablesInItsFolder()
        {
            // A random folder name per run keeps runs apart.
            var folder = Path.Combine(Path.GetTempPath(), "db8-raft-" + Path.GetRandomFileName());
            var raftId = DB.Rafts_CreateOrUpdateRaft("db8 disk raft", null, Persistence.SerializeToPersistedObjectXml(new DirectoryRaftRepository { RepositoryPath = folder }));
            try
            {
                var name = new RuntimeVariableName("Greeting", RuntimeValueType.Scalar);
                // The first raft is disposed before the second open, so the written file is closed
                // before it is read back.
                using (var raft = RaftRepository.OpenRaft(raftId.Value))
                {
                    Assert.Equal("db8 disk raft", raft.RaftName);
                    using (var writer = new StreamWriter(raft.OpenRaftItem(RaftItemType.OrchestrationPlan, "deploy", FileMode.Create, FileAccess.Write)))
                        writer.Write("Log-Information hello;");
                    raft.SetVariable(name, "hello world");
                }

                // The raft is stored as db8 disk raft, so this differently cased name must still
                // find it.
                using (var raft = RaftRepository.OpenRaft("DB8 Disk Raft"))
                {
                    // The reopened raft is rebuilt from the stored XML and points at the same
                    // folder.
                    Assert.Equal(folder, ((DirectoryRaftRepository)raft).RepositoryPath);
                    Assert.Equal("deploy", raft.GetRaftItems(RaftItemType.OrchestrationPlan).Single().ItemName);
                    Assert.Equal("hello world", raft.GetVariables()[name]);
                    using (var zipStream = new MemoryStream())
                    {
                        raft.SaveToZip(zipStream);
                        // The stream is rewound after writing so that ZipArchive reads the archive
                        // from its start.
                        zipStream.Position = 0;
                        using (var zip = new ZipArchive(zipStream))
                        using (var reader = new StreamReader(zip.GetEntry("orchestrations/deploy.otter").Open()))
                        {
                            // The zip holds the plan under orchestrations with an .otter
                            // extension, plus one variables entry.
                            Assert.Equal(new[] { "orchestrations/deploy.otter", "variables" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
                            Assert.Equal("Log-Information hello;", reader.ReadToEnd());
                        }
                    }
                    // DeleteVariable returns true when the variable existed.
                    Assert.True(raft.DeleteVariable(name));
                    raft.DeleteRaftItem(RaftItemType.OrchestrationPlan, "deploy");
                    Assert.Empty(raft.GetRaftItems());
                    Assert.Empty(raft.GetVariables());
                }
                // An unknown raft name gives null instead of an exception.
                Assert.Null(RaftRepository.OpenRaft("db8 no such raft"));
            }
            finally
            {
                DB.Rafts_DeleteRaft(raftId);
                // The raft writes files into the folder, so it is removed recursively.
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
