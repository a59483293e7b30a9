// Stands in for the maker's support library: conversions between SecureString and plain strings.
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Privobex
{
    public static partial class SecureStringExtensions
    {
        public static string Unprotect(this SecureString value)
        {
            if (value == null)
                return null;

            IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }

        public static SecureString ToSecureString(this string value)
        {
            if (value == null)
                return null;

            var secure = new SecureString();
            foreach (char c in value)
                secure.AppendChar(c);
            secure.MakeReadOnly();
            return secure;
        }
    }
}
