// Stands in for the maker's support library: a task that completes when a started process has exited.
using System.Diagnostics;
using System.Threading.Tasks;

namespace Privobex
{
    public static partial class ProcessExtensions
    {
        public static Task DelayUntilExitAsync(this Process process)
        {
            return Task.Run(() => process.WaitForExit());
        }
    }
}
