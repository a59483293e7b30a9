// Stand-in for the maker's Privobex.Data.StrongDataReader: fills objects from the current result set, column name = property name.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Privobex.Data
{
    public static class StrongDataReader
    {
        public static IEnumerable<T> Read<T>(this IDbDataResult result)
        {
            var reader = result.Reader;
            var map = Map<T>(reader);
            var list = new List<T>();
            while (reader.Read())
                list.Add(Fill<T>(reader, map));
            return list;
        }

        public static async Task<IList<T>> ReadAllAsync<T>(this IDbDataResult result)
        {
            var reader = result.Reader;
            var map = Map<T>(reader);
            var list = new List<T>();
            while (await reader.ReadAsync().ConfigureAwait(false))
                list.Add(Fill<T>(reader, map));
            return list;
        }

        private static PropertyInfo[] Map<T>(DbDataReader reader)
        {
            var map = new PropertyInfo[reader.FieldCount];
            for (int i = 0; i < map.Length; i++)
            {
                var property = typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                map[i] = property != null && property.CanWrite ? property : null;
            }
            return map;
        }

        private static T Fill<T>(DbDataReader reader, PropertyInfo[] map)
        {
            var item = Activator.CreateInstance<T>();
            for (int i = 0; i < map.Length; i++)
            {
                if (map[i] == null || reader.IsDBNull(i))
                    continue;
                map[i].SetValue(item, Convert(reader.GetValue(i), map[i].PropertyType));
            }
            return item;
        }

        private static object Convert(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(YNIndicator))
                return YNIndicator.Parse(value.ToString());
            if (type == typeof(string))
                return value is byte[] b ? Encoding.UTF8.GetString(b) : value.ToString();
            if (type == typeof(byte[]))
                return Encoding.UTF8.GetBytes(value.ToString());
            return System.Convert.ChangeType(value, type);
        }
    }
}
