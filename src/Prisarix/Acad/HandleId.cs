using System;
using System.Runtime.InteropServices;

namespace Prisarix.Acad;

/// <summary>
/// Handle of a CAD database object: a 64-bit number kept as two 32-bit halves, laid out as the
/// native side passes it.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential)]
public struct HandleId : IEquatable<HandleId>
{
    public uint low;

    public uint high;

    public HandleId(uint low, uint high)
    {
        this.low = low;
        this.high = high;
    }

    /// <summary>
    /// Пустой дескриптор.
    /// </summary>
    public static HandleId Null => default;

    /// <summary>
    /// Признак пустого дескриптора.
    /// </summary>
    public bool IsNull => low == 0 && high == 0;

    public bool Equals(HandleId other) => low == other.low && high == other.high;

    public override bool Equals(object obj) => obj is HandleId other && Equals(other);

    public override int GetHashCode() => unchecked((int)(low ^ (high * 397)));

    public static bool operator ==(HandleId left, HandleId right) => left.Equals(right);

    public static bool operator !=(HandleId left, HandleId right) => !left.Equals(right);

    /// <summary>
    /// The 64-bit value in hexadecimal, upper case, without leading zeros.
    /// </summary>
    public override string ToString() => (((ulong)high << 32) | low).ToString("X");
}
