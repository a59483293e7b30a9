/*
 * Exposes configuration values by property name, plus an editor context object.
 */
using Privobex.Otter.Data;

namespace Privobex.Otter.Extensibility
{
    public interface IComponentConfiguration
    {
        ComponentConfigurationValue this[string propertyName] { get; }
        object EditorContext { get; }
    }
}
