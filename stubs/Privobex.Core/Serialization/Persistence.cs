// Stands in for the maker's support library: [Persistent] properties of [SlimSerializable] objects written as XML
// that carries each object's type, and read back into a new instance of that type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Xml.Linq;

namespace Privobex.Serialization
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class PersistentAttribute : Attribute
    {
        /// <summary>Marks a secret value, which the SDK hides when it shows properties (the stand-in writes it as it is).</summary>
        public bool Encrypted { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class SlimSerializableAttribute : Attribute
    {
    }

    public static class Persistence
    {
        public static IEnumerable<PropertyInfo> GetPersistentProperties(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && Attribute.IsDefined(p, typeof(PersistentAttribute)));
        }

        public static string SerializeToPersistedObjectXml(object obj) => obj == null ? null : WriteObject(obj).ToString(SaveOptions.DisableFormatting);

        public static object DeserializeFromPersistedObjectXml(string xml) => string.IsNullOrEmpty(xml) ? null : ReadObject(XElement.Parse(xml));

        private static XElement WriteObject(object obj)
        {
            var type = obj.GetType();
            var element = new XElement("Object", new XAttribute("Type", type.FullName + ", " + type.Assembly.GetName().Name));
            foreach (var prop in GetPersistentProperties(type))
            {
                var value = prop.GetValue(obj);
                if (value != null)
                    element.Add(WriteValue(new XElement("Property", new XAttribute("Name", prop.Name)), value));
            }

            return element;
        }

        private static XElement WriteValue(XElement element, object value)
        {
            switch (value)
            {
                case string s:
                    element.Value = s;
                    break;
                case byte[] bytes:
                    element.Value = Convert.ToBase64String(bytes);
                    break;
                case SecureString secure:
                    element.Value = secure.Unprotect();
                    break;
                case DateTime date:
                    element.Value = date.ToString("o", CultureInfo.InvariantCulture);
                    break;
                case TimeSpan span:
                    element.Value = span.ToString("c", CultureInfo.InvariantCulture);
                    break;
                case Guid guid:
                    element.Value = guid.ToString();
                    break;
                case IConvertible convertible:
                    element.Value = convertible.ToString(CultureInfo.InvariantCulture);
                    break;
                case IEnumerable items:
                    foreach (var item in items)
                        element.Add(item == null ? new XElement("Item", new XAttribute("Null", true)) : WriteValue(new XElement("Item"), item));
                    break;
                default:
                    element.Add(WriteObject(value));
                    break;
            }

            return element;
        }

        private static object ReadObject(XElement element)
        {
            var type = Type.GetType((string)element.Attribute("Type"), true);
            var obj = Activator.CreateInstance(type, true);
            var properties = GetPersistentProperties(type).ToDictionary(p => p.Name);
            foreach (var propertyElement in element.Elements("Property"))
            {
                if (properties.TryGetValue((string)propertyElement.Attribute("Name"), out var prop))
                    prop.SetValue(obj, ReadValue(propertyElement, prop.PropertyType));
            }

            return obj;
        }

        private static object ReadValue(XElement element, Type type)
        {
            if (element.Attribute("Null") != null)
                return null;

            type = Nullable.GetUnderlyingType(type) ?? type;
            string text = element.Value;

            if (type == typeof(string))
                return text;
            if (type == typeof(byte[]))
                return Convert.FromBase64String(text);
            if (type == typeof(SecureString))
                return text.ToSecureString();
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type == typeof(TimeSpan))
                return TimeSpan.ParseExact(text, "c", CultureInfo.InvariantCulture);
            if (type == typeof(Guid))
                return Guid.Parse(text);
            if (typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

            var itemType = GetItemType(type);
            if (itemType != null)
            {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                foreach (var item in element.Elements("Item"))
                    list.Add(ReadValue(item, itemType));

                if (type.IsArray)
                {
                    var array = Array.CreateInstance(itemType, list.Count);
                    list.CopyTo(array, 0);
                    return array;
                }

                return list;
            }

            var objectElement = element.Element("Object");
            return objectElement == null ? null : ReadObject(objectElement);
        }

        private static Type GetItemType(Type type)
        {
            if (type.IsArray)
                return type.GetElementType();

            return new[] { type }.Concat(type.GetInterfaces())
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                .Select(i => i.GetGenericArguments()[0])
                .FirstOrDefault();
        }
    }
}
