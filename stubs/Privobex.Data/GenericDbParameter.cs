// Stand-in for the maker's Privobex.Data.GenericDbParameter: a stored procedure parameter whose value is written back after the call.
using System.Data;

namespace Privobex.Data
{
    public sealed class GenericDbParameter
    {
        public GenericDbParameter(string name, DbType type, int size, ParameterDirection direction, object value)
        {
            this.Name = name;
            this.Type = type;
            this.Size = size;
            this.Direction = direction;
            this.Value = value;
        }

        public string Name { get; }
        public DbType Type { get; }
        public int Size { get; }
        public ParameterDirection Direction { get; }
        /// <summary>The value sent; after the call, the value the procedure returned (DBNull for NULL) for an output parameter.</summary>
        public object Value { get; set; }
    }
}
