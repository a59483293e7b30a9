using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Privobex.Otter.Uninstaller
{
    /// <summary>
    /// Started by UninstallOtterTask.FinishUninstall() with the uninstaller's process id, its path and its folder:
    /// waits for that process to exit, then deletes the uninstaller and its folder.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
                return 1;

            try
            {
                // polled: Mono's WaitForExit returns at once for a process that is not a child
                using (var process = Process.GetProcessById(int.Parse(args[0])))
                    while (!process.HasExited)
                        Thread.Sleep(250);
            }
            catch (ArgumentException)
            {
                // the process has already exited
            }

            try
            {
                File.Delete(args[1]);
                if (Directory.Exists(args[2]))
                    Directory.Delete(args[2], true);
                return 0;
            }
            catch
            {
                return 2;
            }
        }
    }
}
