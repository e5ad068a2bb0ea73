using System;

namespace Eldeza.MeshCompression;

/// <summary>
/// A triangle mesh kept in its compressed (encoded) form.
/// </summary>
public sealed class CompressedMesh
{
    public CompressedMesh(byte[] byteRepresentation)
    {
        ByteRepresentation = byteRepresentation ?? throw new ArgumentNullException(nameof(byteRepresentation));
    }

    /// <summary> The encoded mesh. Compared byte by byte (read by reflection). </summary>
    internal byte[] ByteRepresentation { get; }
}
