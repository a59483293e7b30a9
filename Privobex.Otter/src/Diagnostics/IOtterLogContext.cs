namespace Privobex.Otter.Diagnostics
{
    /// <summary>
    /// Encapsulates the information required to log in Otter.
    /// </summary>
    public interface IOtterLogContext : IOtterContext
    {
        bool ShowHeaderNotification { get; }
    }
}
