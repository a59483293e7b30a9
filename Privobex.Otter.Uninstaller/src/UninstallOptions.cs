/*
 * Holds the uninstall choices; DeleteDatabase is false unless it is set.
 */
namespace Privobex.Otter.Uninstaller
{
    sealed class UninstallOptions
    {
        public bool DeleteDatabase { get; set; }
    }
}
