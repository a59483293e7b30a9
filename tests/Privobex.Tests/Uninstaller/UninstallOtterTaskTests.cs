/*
 * Checks the uninstaller end to end: it builds a fake install under a temp root with HKLM registry
 * entries pointing to it, then calls the uninstaller's static Uninstall through reflection with
 * default-constructed options. It asserts that both folders and both registry keys are gone. It
 * then runs the helper executable left in the temp folder against a short-lived process and a
 * dummy file, checking that the helper waits before deleting the folder. Writing under HKLM needs
 * administrator rights.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace Privobex.Tests.Uninstaller
{
    public class UninstallOtterTaskTests
    {
        private const string OtterKey = @"SOFTWARE\Privobex\Otter";
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\PrivobexOtter";

        [Fact]
        public void UninstallRemovesFoldersAndRegistryKeysThenStartsTheHelper()
        {
            // The uninstaller runs from a copy in a temp folder: its FinishUninstall helper deletes that folder once this process exits.
            var root = Path.Combine(Path.GetTempPath(), "privobex-uninstall-" + Guid.NewGuid().ToString("N"));
            // The uninstaller finds these two folders through the ServicePath and WebPath registry
            // values written below, not through their location under root.
            var servicePath = Path.Combine(root, "Service");
            var webPath = Path.Combine(root, "Web");
            Directory.CreateDirectory(Path.Combine(webPath, "bin"));
            Directory.CreateDirectory(servicePath);
            File.WriteAllText(Path.Combine(webPath, "bin", "Otter.Web.dll"), "");
            // a service config without the connection string only keeps the database from being dropped
            File.WriteAllText(Path.Combine(servicePath, "Otter.Service.exe.config"), "<configuration><appSettings /></configuration>");
            var buildOutput = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var name in new[] { "Privobex.Otter.Uninstaller.exe", "Microsoft.Web.Administration.dll" })
                File.Copy(Path.Combine(buildOutput, name), Path.Combine(root, name));

            using (var key = Registry.LocalMachine.CreateSubKey(OtterKey))
            {
                key.SetValue("ServicePath", servicePath);
                key.SetValue("WebPath", webPath);
            }
            Registry.LocalMachine.CreateSubKey(UninstallKey).Dispose();

            var helperPath = Path.Combine(Path.GetTempPath(), "FinishOtterUninstall.exe");
            // Deleting any earlier helper means the Process.Start below can only succeed on a file
            // extracted during this run.
            File.Delete(helperPath);

            // Loading the copy from root rather than the build output gives the uninstaller root
            // as its assembly location.
            var uninstaller = Assembly.LoadFrom(Path.Combine(root, "Privobex.Otter.Uninstaller.exe"));
            var optionsType = uninstaller.GetType("Privobex.Otter.Uninstaller.UninstallOptions", true);
            uninstaller.GetType("Privobex.Otter.Uninstaller.UninstallOtterTask", true)
                .GetMethod("Uninstall", new[] { optionsType })
                .Invoke(null, new[] { Activator.CreateInstance(optionsType) });

            Assert.False(Directory.Exists(servicePath));
            Assert.False(Directory.Exists(webPath));
            // OpenSubKey returns null when a key no longer exists.
            Assert.Null(Registry.LocalMachine.OpenSubKey(OtterKey));
            Assert.Null(Registry.LocalMachine.OpenSubKey(UninstallKey));

            // The extracted helper, given what FinishUninstall() passes, waits for that process, then deletes the file and its folder.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "privobex-finish-" + Guid.NewGuid().ToString("N"))).FullName;
            var file = Path.Combine(folder, "Uninstaller.exe");
            File.WriteAllText(file, "");
            using (var waitedFor = Process.Start("sleep", "2"))
            using (var helper = Process.Start(new ProcessStartInfo
            {
                FileName = helperPath,
                Arguments = string.Format("{0} \"{1}\" \"{2}\"", waitedFor.Id, file, folder),
                UseShellExecute = false
            }))
            {
                // The waited-for process sleeps for 2 seconds, so after 1000 ms the helper must
                // still be running and the folder must still exist.
                Assert.False(helper.WaitForExit(1000));
                Assert.True(Directory.Exists(folder));
                // The 20000 ms limit leaves room for the helper's wait and deletes after the
                // 2-second process ends.
                Assert.True(helper.WaitForExit(20000));
                Assert.False(Directory.Exists(folder));
            }
        }
    }
}
