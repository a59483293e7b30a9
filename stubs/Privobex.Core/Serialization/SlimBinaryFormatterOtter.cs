// Stands in for the maker's support library: a whole object written to a stream and read back. [SlimSerializable]
// objects travel as their persisted XML, others through the runtime's binary serialization.
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Privobex.Serialization
{
    public static partial class SlimBinaryFormatter
    {
        private const byte NullValue = 0, PersistedValue = 1, BinaryValue = 2;

        public static void Serialize(object value, Stream stream)
        {
            if (value == null)
            {
                stream.WriteByte(NullValue);
            }
            else if (value.GetType().IsDefined(typeof(SlimSerializableAttribute), true))
            {
                stream.WriteByte(PersistedValue);
                var bytes = PrivobexLib.UTF8Encoding.GetBytes(Persistence.SerializeToPersistedObjectXml(value));
                WriteLength(stream, bytes.Length);
                stream.Write(bytes, 0, bytes.Length);
            }
            else
            {
                stream.WriteByte(BinaryValue);
                new BinaryFormatter().Serialize(stream, value);
            }
        }

        public static object Deserialize(Stream stream)
        {
            switch (stream.ReadByte())
            {
                case NullValue:
                    return null;
                case PersistedValue:
                    var bytes = new byte[ReadLength(stream)];
                    for (int read = 0; read < bytes.Length;)
                    {
                        int n = stream.Read(bytes, read, bytes.Length - read);
                        if (n == 0)
                            throw new EndOfStreamException();
                        read += n;
                    }
                    return Persistence.DeserializeFromPersistedObjectXml(PrivobexLib.UTF8Encoding.GetString(bytes));
                case BinaryValue:
                    return new BinaryFormatter().Deserialize(stream);
                default:
                    throw new InvalidDataException("Unknown value marker.");
            }
        }
    }
}
