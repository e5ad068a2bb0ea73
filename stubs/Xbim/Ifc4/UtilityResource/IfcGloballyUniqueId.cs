// Stand-in for Xbim, written from the callers: the 22-character global id of a rooted entity.
using System;

namespace Xbim.Ifc4.UtilityResource
{
    /// <summary>
    /// A GUID written in the 22 characters of the IFC base-64 alphabet.
    /// </summary>
    public readonly struct IfcGloballyUniqueId : IEquatable<IfcGloballyUniqueId>, Xbim.Common.IExpressValueType
    {
        private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";

        private readonly string _value;

        public IfcGloballyUniqueId(string value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcGloballyUniqueId(string value) => new IfcGloballyUniqueId(value);

        public static implicit operator string(IfcGloballyUniqueId value) => value._value;

        /// <summary>
        /// The 128 bits of the GUID, most significant first, as 2 bits in the first character and 6
        /// bits in each of the other 21.
        /// </summary>
        public static IfcGloballyUniqueId FromGuid(Guid guid)
        {
            var hex = guid.ToString("N");
            var high = Convert.ToUInt64(hex.Substring(0, 16), 16);
            var low = Convert.ToUInt64(hex.Substring(16, 16), 16);
            var chars = new char[22];
            chars[0] = Alphabet[(int)(high >> 62)];
            for (var i = 1; i < 22; i++)
            {
                var shift = 126 - 6 * i;
                chars[i] = Alphabet[(int)(Bits(high, low, shift) & 63)];
            }
            return new IfcGloballyUniqueId(new string(chars));
        }

        public static IfcGloballyUniqueId NewId() => FromGuid(Guid.NewGuid());

        private static ulong Bits(ulong high, ulong low, int shift)
        {
            if (shift >= 64)
                return high >> (shift - 64);
            if (shift == 0)
                return low;
            return (low >> shift) | (high << (64 - shift));
        }

        public bool Equals(IfcGloballyUniqueId other) => string.Equals(_value, other._value, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is IfcGloballyUniqueId other && Equals(other);

        public override int GetHashCode() => _value?.GetHashCode() ?? 0;

        public override string ToString() => _value ?? string.Empty;
    }
}
