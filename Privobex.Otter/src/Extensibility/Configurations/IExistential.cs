namespace Privobex.Otter.Extensibility.Configurations
{
    /// <summary>
    /// A configuration that describes whether its object exists.
    /// </summary>
    public interface IExistential
    {
        bool Exists { get; }
    }
}
