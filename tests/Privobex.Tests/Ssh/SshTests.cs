/*
 * Integration tests of the SSH client against a local sshd. They cover password and key login, and
 * commands with environment variables, separate output and error lines, exit codes and
 * cancellation. They also cover SFTP file and directory operations. Port and user are read once in
 * static initializers, so a missing variable fails on first use with the message from Env. Each
 * test opens its own session and uses GUID-based remote names so that runs do not collide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Privobex.Ssh;
using Xunit;

namespace Privobex.Tests.Ssh
{
    // Runs against the sshd that test.sh starts on 127.0.0.1 (PRIVOBEX_TEST_SSH_PORT/USER/PASSWORD/KEY).
    public class SshTests
    {
        private static readonly int Port = int.Parse(Env("PORT"));
        private static readonly string User = Env("USER");

        /// <summary>
        /// The throw expression turns an unset variable into an error that names the variable.
        /// </summary>
        private static string Env(string name) => Environment.GetEnvironmentVariable("PRIVOBEX_TEST_SSH_" + name)
            ?? throw new InvalidOperationException("PRIVOBEX_TEST_SSH_" + name + " is not set; run ./test.sh.");

        /// <summary>
        /// Logs in with the password; PASSWORD is read again on each call.
        /// </summary>
        private static Task<SshSession> ConnectAsync() => SshSession.ConnectAsync("127.0.0.1", Port, User, Env("PASSWORD"), CancellationToken.None);

        [Fact]
        public async Task SS1_PasswordAndKeyLogin()
        {
            using (var session = await ConnectAsync())
                await session.DisconnectAsync("done");

            var key = File.ReadAllBytes(Env("KEY"));
            // Key login reads the private key bytes from the path in KEY and passes a null
            // password.
            using (var session = await SshSession.ConnectAsync("127.0.0.1", Port, User, null, key, null, CancellationToken.None))
                Assert.Equal(User, (await session.ExecuteCommandAsync("whoami", CancellationToken.None)).Output.Single());

            // A wrong password makes ConnectAsync throw SshException instead of returning a
            // session.
            await Assert.ThrowsAsync<SshException>(() => SshSession.ConnectAsync("127.0.0.1", Port, User, "wrong", CancellationToken.None));
        }

        [Fact]
        public async Task SS2_CommandOutputErrorAndExitCode()
        {
            using (var session = await ConnectAsync())
            {
                var env = new Dictionary<string, string> { ["PRIVOBEX_X"] = "x y" };
                // The value "x y" contains a space and arrives intact. seq writes 20000 lines to
                // stderr after "err", which gives 20001 error lines and checks that a large stream
                // is not cut short.
                var result = await session.ExecuteCommandAsync("echo one; echo err >&2; echo \"$PRIVOBEX_X\"; seq 20000 >&2; exit 3", env, CancellationToken.None);
                Assert.Equal(3, result.ExitCode);
                // stdout and stderr are kept apart: "err" does not appear in Output.
                Assert.Equal(new[] { "one", "x y" }, result.Output);
                Assert.Equal(20001, result.Error.Count);
                Assert.Equal("err", result.Error[0]);
                Assert.Equal("20000", result.Error.Last());
                // the exit code is sent after both streams have ended
                Assert.Equal(3, (await session.ExecuteCommandAsync("echo start; exec >/dev/null 2>&1; sleep 1; exit 3", CancellationToken.None)).ExitCode);

                // lines are streamed while the command runs: the first error line cancels a long command
                var started = DateTime.UtcNow;
                using (var cancel = new CancellationTokenSource())
                    await Assert.ThrowsAnyAsync<OperationCanceledException>(() => session.ExecuteCommandAsync("echo first >&2; sleep 20", null, null, e => cancel.Cancel(), cancel.Token));
                // The call has to return well before the 20-second sleep ends; 10 seconds is the
                // limit.
                Assert.True(DateTime.UtcNow - started < TimeSpan.FromSeconds(10));

                // a cancelled command's channel is closed, so sshd (ten sessions on one connection) frees it once it ends
                for (var i = 0; i < 9; i++)
                    using (var cancel = new CancellationTokenSource())
                        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => session.ExecuteCommandAsync("echo first >&2; sleep 1", null, null, e => cancel.Cancel(), cancel.Token));
                // The wait outlasts each "sleep 1", so those nine commands have ended before the
                // last command asks for a channel.
                await Task.Delay(3000);
                Assert.Equal(0, (await session.ExecuteCommandAsync("true", CancellationToken.None)).ExitCode);
            }
        }

        [Fact]
        public async Task SS3_FileWriteReadAppendSeekRenameDelete()
        {
            var name = "ss3-" + Guid.NewGuid().ToString("N");
            // 3 << 20 is 3,145,728 bytes, filled from a fixed seed. The data is written twice,
            // once async and once sync, and then 3 more bytes are appended.
            var data = new byte[3 << 20];
            new Random(1).NextBytes(data);
            using (var session = await ConnectAsync())
            {
                var sftp = session.Sftp;
                using (var stream = await sftp.OpenAsync(name, FileAccess.Write, FileMode.CreateNew))
                {
                    await stream.WriteAsync(data, 0, data.Length);
                    stream.Write(data, 0, data.Length);
                }
                using (var stream = await sftp.OpenAsync(name, FileAccess.Write, FileMode.Append))
                    stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
                // CreateNew on a file that already exists fails with SftpException.
                await Assert.ThrowsAsync<SftpException>(() => sftp.OpenAsync(name, FileAccess.Write, FileMode.CreateNew));

                await sftp.RenameAsync(name, name + ".moved", false);
                using (var stream = await sftp.OpenAsync(name + ".moved", FileAccess.Read, FileMode.Open))
                {
                    // 2 × 3,145,728 + 3 = 6,291,459 bytes.
                    Assert.Equal(2 * data.Length + 3, stream.Length);
                    var copy = new MemoryStream();
                    await stream.CopyToAsync(copy);
                    Assert.Equal(data.Concat(data).Concat(new byte[] { 1, 2, 3 }), copy.ToArray());

                    // Seeking -2 from the end lands on offset 2 × length + 1, and the byte there
                    // is 2 from the appended 1, 2, 3.
                    Assert.Equal(2L * data.Length + 1, stream.Seek(-2, SeekOrigin.End));
                    Assert.Equal(2, stream.ReadByte());
                    // Offset data.Length + 5 falls inside the second copy, so it holds data[5] and
                    // data[6].
                    Assert.Equal(new[] { data[5], data[6] }, ReadAt(stream, data.Length + 5, 2));
                }

                await sftp.DeleteFileAsync(name + ".moved");
                // Deleting a file that is already gone does not throw.
                await sftp.DeleteFileAsync(name + ".moved");
                await Assert.ThrowsAsync<FileNotFoundException>(() => sftp.GetFileInfoAsync(name + ".moved"));
                var missing = await Assert.ThrowsAsync<SftpException>(() => sftp.OpenAsync(name, FileAccess.Read, FileMode.Open));
                // The server reports status code 2 for the missing file.
                Assert.Equal(2, missing.SftpErrorCode);
            }
        }

        /// <summary>
        /// Moves Position and then expects the whole count in a single Read.
        /// </summary>
        private static byte[] ReadAt(Stream stream, long position, int count)
        {
            stream.Position = position;
            var buffer = new byte[count];
            Assert.Equal(count, stream.Read(buffer, 0, count));
            return buffer;
        }

        [Fact]
        public async Task SS4_DirectoriesAndFileInfo()
        {
            var root = "ss4-" + Guid.NewGuid().ToString("N");
            using (var session = await ConnectAsync())
            {
                var sftp = session.Sftp;
                await sftp.CreateDirectoryAsync(root + "/a/b");
                // Creating the same path again does not throw, and the first call also created the
                // intermediate "a".
                await sftp.CreateDirectoryAsync(root + "/a/b");
                // FromDecimal takes mode digits written as octal, so 640 means rw-r-----.
                using (var stream = await sftp.OpenAsync(root + "/a/f.txt", FileAccess.Write, FileMode.Create, PosixFileMode.FromDecimal(640)))
                    stream.Write(new byte[5], 0, 5);

                var entries = (await sftp.ListDirectoryAsync(root + "/a")).OrderBy(e => e.Name).ToList();
                Assert.Equal(new[] { "b", "f.txt" }, entries.Select(e => e.Name));
                Assert.True(entries[0].IsDirectory);
                Assert.False(entries[1].IsDirectory);
                Assert.Equal(5, entries[1].Size);

                // A UTC time with whole seconds, so it compares exactly after the round trip.
                var time = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc);
                await sftp.SetFileInfoAsync(root + "/a/f.txt", time, PosixFileMode.FromDecimal(600));
                var info = await sftp.GetFileInfoAsync(root + "/a/f.txt");
                Assert.Equal(time, info.LastWriteTime);
                // FromDecimal(600) is octal 0600, which is 384 as a number.
                Assert.Equal(384, info.Permissions.OctalValue);

                await sftp.DeleteFileAsync(root + "/a/f.txt");
                await sftp.DeleteDirectoryAsync(root + "/a/b");
                // Deleting a missing directory does not throw.
                await sftp.DeleteDirectoryAsync(root + "/a/b");
                Assert.Empty(await sftp.ListDirectoryAsync(root + "/a"));
                await sftp.DeleteDirectoryAsync(root + "/a");
                await sftp.DeleteDirectoryAsync(root);
                // After removal, listing the root throws DirectoryNotFoundException, and setting
                // its info throws FileNotFoundException.
                await Assert.ThrowsAsync<DirectoryNotFoundException>(() => sftp.ListDirectoryAsync(root));
                await Assert.ThrowsAsync<FileNotFoundException>(() => sftp.SetFileInfoAsync(root, time, null));
            }
        }
    }
}
