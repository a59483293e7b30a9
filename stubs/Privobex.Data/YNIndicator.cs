// Stand-in for the maker's Privobex.Data.YNIndicator: a yes/no value stored as 'Y' or 'N'.
using System;

namespace Privobex.Data
{
    public struct YNIndicator : IEquatable<YNIndicator>
    {
        private readonly bool value;

        public YNIndicator(bool value) => this.value = value;

        public static YNIndicator Parse(string s)
        {
            switch (s?.Trim())
            {
                case "Y": return true;
                case "N": return false;
                default: throw new FormatException($"\"{s}\" is not Y or N.");
            }
        }

        public static implicit operator YNIndicator(bool value) => new YNIndicator(value);
        public static implicit operator bool(YNIndicator value) => value.value;

        public bool Equals(YNIndicator other) => this.value == other.value;
        public override bool Equals(object obj) => obj is YNIndicator i && this.Equals(i);
        public override int GetHashCode() => this.value.GetHashCode();
        public override string ToString() => this.value ? "Y" : "N";
    }
}
