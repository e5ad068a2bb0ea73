using System;
using System.Runtime.InteropServices;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Handle of a CAD database object in the layout of the host's own handle type: a 64-bit number
    /// passed to the native side by value, kept as its low and high 32-bit halves.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct THandle : IEquatable<THandle>
    {
        public uint low;

        public uint high;

        public THandle(uint low, uint high)
        {
            this.low = low;
            this.high = high;
        }

        public bool Equals(THandle other) => low == other.low && high == other.high;

        public override bool Equals(object obj) => obj is THandle other && Equals(other);

        public override int GetHashCode() => unchecked((int)(low ^ (high * 397)));

        /// <summary>
        /// The 64-bit value in hexadecimal, upper case, without leading zeros.
        /// </summary>
        public override string ToString() => (((ulong)high << 32) | low).ToString("X");
    }
}
