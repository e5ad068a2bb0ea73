using System;
using System.Runtime.InteropServices;

namespace Prisarix.Acad;

/// <summary>
/// A link of a connection point to another object: the linked object's handle, the index of the
/// linked object's connection point and the linked object's id. Laid out as the native side
/// passes it, in the order of the constructor's arguments.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential)]
public struct Link : IEquatable<Link>
{
    /// <summary>
    /// Handle of the linked object.
    /// </summary>
    public HandleId HpHandle;

    /// <summary>
    /// Index of the connection point of the linked object.
    /// </summary>
    public int CpInd;

    /// <summary>
    /// Id of the linked object in the open drawing.
    /// </summary>
    public ObjectId HpId;

    public Link(HandleId hpHandle, int cpInd, ObjectId hpId)
    {
        HpHandle = hpHandle;
        CpInd = cpInd;
        HpId = hpId;
    }

    public bool Equals(Link other) => CpInd == other.CpInd && HpId.Equals(other.HpId) && HpHandle.Equals(other.HpHandle);

    public override bool Equals(object obj) => obj is Link other && Equals(other);

    public override int GetHashCode() => unchecked((HpId.GetHashCode() * 397) ^ CpInd);

    public static bool operator ==(Link left, Link right) => left.Equals(right);

    public static bool operator !=(Link left, Link right) => !left.Equals(right);

    public override string ToString() => HpHandle + "#" + CpInd;
}
