// Stands in for the maker's support library: AH, small value helpers.
namespace Privobex
{
    public static partial class AH
    {
        /// <summary>Returns the first argument that is neither null nor empty, or null.</summary>
        public static string CoalesceString(params string[] values)
        {
            foreach (var value in values)
            {
                if (!string.IsNullOrEmpty(value))
                    return value;
            }

            return null;
        }

        /// <summary>Returns null when value equals nullValue, otherwise value.</summary>
        public static T NullIf<T>(T value, T nullValue) where T : class => Equals(value, nullValue) ? null : value;
    }
}
