using System;

namespace Privobex.Ssh
{
    /// <summary>
    /// POSIX file permission bits, such as rwxr-xr-x (755).
    /// </summary>
    [Serializable]
    public struct PosixFileMode
    {
        internal PosixFileMode(int octalValue)
        {
            this.OctalValue = octalValue;
        }

        /// <summary>
        /// Gets the mode as a number (755 octal is 493).
        /// </summary>
        public int OctalValue { get; }

        /// <summary>
        /// Returns the mode whose octal digits are written as a decimal number: 755 gives rwxr-xr-x.
        /// </summary>
        public static PosixFileMode FromDecimal(int decimalValue)
        {
            int octalValue = 0;
            for (int factor = 1; decimalValue > 0; decimalValue /= 10, factor *= 8)
                octalValue += decimalValue % 10 * factor;

            return new PosixFileMode(octalValue);
        }
    }
}
