using System;
using System.Runtime.InteropServices;

namespace Prisarix.Acad;

/// <summary>
/// Identifier of a CAD object while its drawing is open: the native pointer to the object's id
/// record, passed by value to and from the native side.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ObjectId : IEquatable<ObjectId>
{
    private IntPtr _id;

    public ObjectId(IntPtr id)
    {
        _id = id;
    }

    /// <summary>
    /// Пустой идентификатор.
    /// </summary>
    public static ObjectId Null => default;

    /// <summary>
    /// Признак пустого идентификатора.
    /// </summary>
    public bool IsNull => _id == IntPtr.Zero;

    public bool Equals(ObjectId other) => _id == other._id;

    public override bool Equals(object obj) => obj is ObjectId other && Equals(other);

    public override int GetHashCode() => _id.GetHashCode();

    public static bool operator ==(ObjectId left, ObjectId right) => left.Equals(right);

    public static bool operator !=(ObjectId left, ObjectId right) => !left.Equals(right);

    public override string ToString() => "(" + _id.ToInt64() + ")";
}
