/*
 * Removes the installed product in a fixed order. It reads the install paths from the registry and
 * the database connection string from the service config. It then stops both services, runs the
 * service executable's uninstall commands, and removes the IIS site and pool. After a pause it
 * deletes the folders, drops the database if asked, removes the registry keys and Start Menu
 * folders, and launches a helper written out from an embedded resource. Most steps swallow their
 * errors so later steps still run. If the install paths cannot be read, it returns before changing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Xml.Linq;
using Microsoft.Win32;

namespace Privobex.Otter.Uninstaller
{
    internal static class UninstallOtterTask
    {
        /// <summary>
        /// Uses default options, so the database is kept.
        /// </summary>
        public static void Uninstall()
        {
            Uninstall(new UninstallOptions());
        }
        public static void Uninstall(UninstallOptions options)
        {
            string servicePath, webPath;
            try
            {
                // OpenSubKey returns null when the key is missing. The GetValue call then throws,
                // and Uninstall returns without doing anything.
                GetRegistryInfo(out servicePath, out webPath);
            }
            catch
            {
                return;
            }

            string connectionString;
            try
            {
                // Any failure leaves connectionString null, and a null string skips the database
                // drop later on.
                GetServiceInfo(servicePath, out connectionString);
            }
            catch
            {
                connectionString = null;
            }

            // The services are stopped before their executables are run with uninstall arguments
            // and before their folders are deleted.
            StopService("INEDOOTTERSVC");
            StopService("INEDOOTTERWEBSVC");

            // Each call waits for the process to exit, so the two commands run one after the
            // other.
            RunProcess(Path.Combine(servicePath, "Otter.Service.exe"), "uninstall");
            RunProcess(Path.Combine(servicePath, "Otter.Service.exe"), "uninstallweb");

            try
            {
                IIS.Current.DeleteWebSite("Otter");
            }
            catch
            {
            }

            try
            {
                IIS.Current.DeleteAppPool("OtterAppPool");
            }
            catch
            {
            }

            // A fixed five-second pause comes after the service and IIS removal and before the
            // folders are deleted.
            Thread.Sleep(5000);

            DeleteDirectory(webPath);
            DeleteDirectory(servicePath);

            if (options.DeleteDatabase && !string.IsNullOrWhiteSpace(connectionString))
            {
                try
                {
                    var builder = new SqlConnectionStringBuilder(connectionString);
                    var databaseName = builder.InitialCatalog;
                    if (!string.IsNullOrWhiteSpace(databaseName))
                    {
                        // Clearing the catalog connects to the server's default database. SQL
                        // Server will not drop a database that the current connection is using.
                        builder.InitialCatalog = string.Empty;
                        using (var connection = new SqlConnection(builder.ToString()))
                        {
                            connection.Open();
                            // Closing brackets are doubled for the bracketed identifier, so "a]b"
                            // becomes "[a]]b]".
                            using (var command = new SqlCommand(string.Format("DROP DATABASE [{0}]", databaseName.Replace("]", "]]")), connection))
                                command.ExecuteNonQuery();
                        }
                    }
                }
                catch
                {
                }
            }

            // With false as the second argument, a missing key is ignored instead of throwing.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Privobex\Otter", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\PrivobexOtter", false);

            DeleteDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), @"Privobex\Otter"));
            try
            {
                // A non-recursive delete removes the parent folder only when it is empty.
                // Otherwise it throws, and the error is ignored.
                Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Privobex"), false);
            }
            catch
            {
            }

            FinishUninstall();
        }

        private static void GetRegistryInfo(out string servicePath, out string webPath)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Privobex\Otter", false))
            {
                servicePath = (string)key.GetValue("ServicePath");
                webPath = (string)key.GetValue("WebPath");
            }
        }
        private static void GetServiceInfo(string servicePath, out string connectionString)
        {
            // First throws when no connection-string entry exists, and a missing element causes a
            // null dereference. Both are caught by the caller.
            var appConfig = XDocument.Load(Path.Combine(servicePath, "Otter.Service.exe.config"));
            connectionString = (from s in appConfig.Element("configuration").Element("appSettings").Elements("add")
                                where (string)s.Attribute("key") == "PrivobexLib.DbConnectionString"
                                select (string)s.Attribute("value")).First();
        }
        private static void RunProcess(string fileName, string arguments)
        {
            try
            {
                // The wait has no timeout, so a hung process blocks the uninstall. Start failures,
                // such as a missing executable, are ignored.
                var process = Process.Start(new ProcessStartInfo { FileName = fileName, Arguments = arguments, CreateNoWindow = true, UseShellExecute = false });
                process.WaitForExit();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Tries a recursive delete first. If that fails, it deletes files one by one, then
        /// subdirectories, then tries the root again. A null or missing path ends at the
        /// Directory.Exists check, because Exists returns false for null.
        /// </summary>
        private static void DeleteDirectory(string path)
        {
            try
            {
                Directory.Delete(path, true);
            }
            catch
            {
                if (!Directory.Exists(path))
                    return;

                foreach (var file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        try
                        {
                            // Read-only files raise UnauthorizedAccessException on delete.
                            // Clearing their attributes lets the retry succeed.
                            File.SetAttributes(file, FileAttributes.Normal);
                            File.Delete(file);
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                    }
                }

                // Parent folders are listed before their children. Once a parent is deleted
                // recursively, the later deletes of its children fail and are ignored.
                foreach (var subDirectoryPath in Directory.GetDirectories(path, "*", SearchOption.AllDirectories))
                {
                    try
                    {
                        Directory.Delete(subDirectoryPath, true);
                    }
                    catch
                    {
                    }
                }

                try
                {
                    Directory.Delete(path, true);
                }
                catch
                {
                }
            }
        }
        private static void StopService(string serviceName)
        {
            try
            {
                // Stop throws when the service is absent or already stopped; that error is
                // ignored. WaitForStatus has no timeout.
                using (var sc = new ServiceController(serviceName))
                {
                    sc.Stop();
                    sc.WaitForStatus(ServiceControllerStatus.Stopped);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Copies the embedded helper to the temp folder and starts it without waiting. It passes
        /// the current process id, the assembly path and the assembly folder. For example, process
        /// id 1234 gives: 1234 "C:\X\app.exe" "C:\X".
        /// </summary>
        private static void FinishUninstall()
        {
            try
            {
                var finishUninstallPath = Path.Combine(Path.GetTempPath(), "FinishOtterUninstall.exe");
                using (var input = typeof(UninstallOtterTask).Assembly.GetManifestResourceStream("Privobex.Otter.Uninstaller.FinishUninstall.exe"))
                using (var output = File.Create(finishUninstallPath))
                    input.CopyTo(output);

                Process.Start(
                    new ProcessStartInfo
                    {
                        FileName = finishUninstallPath,
                        Arguments = string.Format(
                            "{0} \"{1}\" \"{2}\"",
                            Process.GetCurrentProcess().Id,
                            typeof(UninstallOtterTask).Assembly.Location,
                            Path.GetDirectoryName(typeof(UninstallOtterTask).Assembly.Location)
                        ),
                        CreateNoWindow = true,
                        UseShellExecute = false
                    }
                );
            }
            catch
            {
            }
        }
    }
}
