using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Privobex.Ssh
{
    /// <summary>
    /// A string copied to unmanaged memory as zero-terminated UTF-8, for the libssh2 calls that take a pointer and a byte length.
    /// </summary>
    internal sealed class MarshaledString : IDisposable
    {
        public MarshaledString(string s)
        {
            var bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
            this.Pointer = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, this.Pointer, bytes.Length);
            Marshal.WriteByte(this.Pointer, bytes.Length, 0);
            this.Length = (uint)bytes.Length;
        }

        /// <summary>
        /// Gets the address of the first byte.
        /// </summary>
        public IntPtr Pointer { get; private set; }
        /// <summary>
        /// Gets the number of bytes, without the terminating zero.
        /// </summary>
        public uint Length { get; }

        public void Dispose()
        {
            if (this.Pointer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this.Pointer);
                this.Pointer = IntPtr.Zero;
            }
        }
    }
}
