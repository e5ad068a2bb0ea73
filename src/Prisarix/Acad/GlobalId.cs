using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Prisarix.Acad;

/// <summary>
/// Identifier of a CAD object across papers: the object's handle and the id of the paper that
/// holds it, laid out as the native side passes it.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential)]
public struct GlobalId : IEquatable<GlobalId>, IComparable<GlobalId>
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

    /// <summary>
    /// Orders by paper id, then by the handle's 64-bit value.
    /// </summary>
    public int CompareTo(GlobalId other)
    {
        var result = paperId.CompareTo(other.paperId);
        if (result != 0)
        {
            return result;
        }

        result = handle.high.CompareTo(other.handle.high);
        return result != 0 ? result : handle.low.CompareTo(other.handle.low);
    }

    /// <summary>
    /// A GUID that stays the same for the same id (and sub-id) in every session and drawing
    /// copy: a name-based (MD5, version 3) GUID over the paper id, the handle and the sub-id.
    /// An id without a sub-id and the same id with any sub-id give different GUIDs.
    /// </summary>
    /// <param name="subId">Номер подобъекта; null - сам объект</param>
    public Guid ToGuid(int? subId = null)
    {
        var name = subId.HasValue ? ToString() + "/" + subId.Value : ToString();
        byte[] hash;
        using (var md5 = MD5.Create())
        {
            hash = md5.ComputeHash(Encoding.UTF8.GetBytes(name));
        }

        var bytes = new byte[16];
        Array.Copy(hash, bytes, 16);
        // Version 3 in the high nibble of time_hi (byte 7 in the little-endian Guid layout) and
        // the RFC 4122 variant in clock_seq_hi.
        bytes[7] = (byte)((bytes[7] & 0x0F) | 0x30);
        bytes[8] = (byte)((bytes[8] & 0x3F) | 0x80);
        return new Guid(bytes);
    }

    public static bool operator ==(GlobalId left, GlobalId right) => left.Equals(right);

    public static bool operator !=(GlobalId left, GlobalId right) => !left.Equals(right);

    /// <summary>
    /// Paper id and handle, for example "2:1A3F".
    /// </summary>
    public override string ToString() => paperId + ":" + handle;
}
