/*
 * Collects named and positional runtime values for an operation and reduces them to a SHA-1
 * digest. ComputeHash serializes the positional values in insertion order, then the properties in
 * sorted key order, recursing into nested values. Clear empties both collections so the instance
 * can be reused.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Privobex.ExecutionEngine;
using Privobex.IO;

namespace Privobex.Otter.Extensibility.Operations
{
    public sealed class OperationInputState
    {
        /// <summary>
        /// Sorted so that the hash does not depend on the order in which properties were added. A
        /// repeated name keeps its last value.
        /// </summary>
        private SortedDictionary<string, RuntimeValue> properties = new SortedDictionary<string, RuntimeValue>();
        private List<RuntimeValue> positional = new List<RuntimeValue>();

        public OperationInputState()
        {
        }

        public void AddProperty(string name, RuntimeValue value)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            this.properties[name] = value;
        }
        public void AddPositional(RuntimeValue value)
        {
            this.positional.Add(value);
        }

        public byte[] ComputeHash()
        {
            using (var stream = new SlimMemoryStream())
            {
                // leaveOpen is true so that disposing the writer flushes its bytes without closing
                // the stream, which is hashed afterwards.
                using (var writer = new BinaryWriter(stream, PrivobexLib.UTF8Encoding, true))
                {
                    foreach (var v in this.positional)
                        WriteValue(writer, v);

                    WriteDictionary(writer, this.properties);
                }

                // The stream must be rewound, or the hash would read from the end and see no
                // input.
                stream.Position = 0;
                using (var sha1 = new SHA1Managed())
                    return sha1.ComputeHash(stream);
            }
        }

        public void Clear()
        {
            this.properties.Clear();
            this.positional.Clear();
        }

        private static void WriteValue(BinaryWriter writer, RuntimeValue value)
        {
            // A leading type byte distinguishes values whose contents serialize alike. For
            // example, an empty vector writes only this byte.
            writer.Write((byte)value.ValueType);
            if (value.ValueType == RuntimeValueType.Scalar)
            {
                // Write(string) length-prefixes the text, so adjacent strings cannot run together.
                writer.Write(value.AsString());
            }
            else if (value.ValueType == RuntimeValueType.Vector)
            {
                foreach (var v in value.AsEnumerable())
                    WriteValue(writer, v);
            }
            else
            {
                // Any type other than scalar or vector is treated as a map and copied into sorted
                // key order.
                WriteDictionary(writer, new SortedDictionary<string, RuntimeValue>(value.AsDictionary()));
            }
        }
        private static void WriteDictionary(BinaryWriter writer, SortedDictionary<string, RuntimeValue> dictionary)
        {
            foreach (var kvp in dictionary)
            {
                writer.Write(kvp.Key);
                WriteValue(writer, kvp.Value);
            }
        }
    }
}
