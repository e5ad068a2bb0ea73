using System;
using System.Runtime.InteropServices;

namespace Prisarix.Acad;

/// <summary>
/// Identifier of a CAD object across papers: the object's handle and the id of the paper that
/// holds it, laid out as the native side passes it.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential)]
public struct GlobalId : IEquatable<GlobalId>
{
    public HandleId handle;

    public int paperId;

    public GlobalId(HandleId handle, int paperId)
    {
        this.handle = handle;
        this.paperId = paperId;
    }

    /// <summary>
    /// Пустой идентификатор.
    /// </summary>
    public static GlobalId Null => default;

    /// <summary>
    /// Признак пустого идентификатора: пустой дескриптор на нулевом листе.
    /// </summary>
    public bool IsNull => handle.IsNull && paperId == 0;

    public bool Equals(GlobalId other) => paperId == other.paperId && handle.Equals(other.handle);

    public override bool Equals(object obj) => obj is GlobalId other && Equals(other);

    public override int GetHashCode() => unchecked((handle.GetHashCode() * 397) ^ paperId);

    public static bool operator ==(GlobalId left, GlobalId right) => left.Equals(right);

    public static bool operator !=(GlobalId left, GlobalId right) => !left.Equals(right);

    /// <summary>
    /// Paper id and handle, for example "2:1A3F".
    /// </summary>
    public override string ToString() => paperId + ":" + handle;
}
