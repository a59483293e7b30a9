/*
 * Which kind of variable value is expected: any, scalar, vector or map.
 */
namespace Privobex.Otter.Extensibility.VariableFunctions
{
    public enum ExpectedValueDataType
    {
        Any,
        Scalar,
        Vector,
        Map
    }
}
