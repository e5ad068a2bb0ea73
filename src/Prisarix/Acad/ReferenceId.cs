using System;
using System.Runtime.InteropServices;

namespace Prisarix.Acad;

/// <summary>
/// A stored link to an object: its global id and, for a soft link on the same sheet (paper id
/// -1), the object id as well. Laid out as the native side passes it: the global id, then the
/// object id.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential)]
public struct ReferenceId : IEquatable<ReferenceId>
{
    public GlobalId AcId;

    public ObjectId ObjId;

    public ReferenceId(GlobalId acId, ObjectId objId)
    {
        AcId = acId;
        ObjId = objId;
    }

    public ReferenceId(HandleId handle, int paperId, ObjectId objId = default)
        : this(new GlobalId(handle, paperId), objId)
    {
    }

    /// <summary>
    /// An empty link: no global id and no object id.
    /// </summary>
    public bool IsNull => AcId.IsNull && ObjId.IsNull;

    public bool Equals(ReferenceId other) => AcId.Equals(other.AcId) && ObjId.Equals(other.ObjId);

    public override bool Equals(object obj) => obj is ReferenceId other && Equals(other);

    public override int GetHashCode() => unchecked((AcId.GetHashCode() * 397) ^ ObjId.GetHashCode());

    public static bool operator ==(ReferenceId left, ReferenceId right) => left.Equals(right);

    public static bool operator !=(ReferenceId left, ReferenceId right) => !left.Equals(right);

    public override string ToString() => AcId + " " + ObjId;
}
