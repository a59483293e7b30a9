// Stands in for the maker's support library: compact length prefixes (7 bits a byte, high bit = more follows,
// so lengths below 128 take one byte).
using System.IO;

namespace Privobex.Serialization
{
    public static partial class SlimBinaryFormatter
    {
        public static void WriteLength(Stream stream, int length)
        {
            uint value = (uint)length;
            while (value >= 0x80)
            {
                stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            stream.WriteByte((byte)value);
        }
        public static int ReadLength(Stream stream)
        {
            int result = 0;
            for (int shift = 0; shift < 35; shift += 7)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException();
                result |= (b & 0x7f) << shift;
                if ((b & 0x80) == 0)
                    return result;
            }
            throw new InvalidDataException("Invalid length prefix.");
        }
    }
}
