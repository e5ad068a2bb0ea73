using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Prisarix.Common.ValueObjects.Common;
using MeterAccess = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter;

namespace Evos.Api.Model.Graphic;

/// <summary>
/// Makes hashed meshes: the vertices are rounded to a tenth of a millimetre, so meshes that differ
/// only by rounding noise get the same hash and are stored once.
/// </summary>
public static class CompressedMeshGraphicCreator
{
    /// <summary>
    /// The step the coordinates are rounded to, in metres.
    /// </summary>
    private const double Step = 1e-4;

    /// <summary>
    /// A hashed mesh of <paramref name="vertices"/> and <paramref name="faces"/>.
    /// </summary>
    public static HashedMeshGraphic CreateHashedMeshGraphic(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces)
    {
        if (vertices == null) throw new ArgumentNullException(nameof(vertices));
        if (faces == null) throw new ArgumentNullException(nameof(faces));

        using var stream = new MemoryStream();
        using (var writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, leaveOpen: true))
        {
            writer.Write(vertices.Count);
            foreach (Position3D vertex in vertices)
            {
                writer.Write(Quantize(MeterAccess.ValueInMeter(vertex.X)));
                writer.Write(Quantize(MeterAccess.ValueInMeter(vertex.Y)));
                writer.Write(Quantize(MeterAccess.ValueInMeter(vertex.Z)));
            }
            writer.Write(faces.Count);
            foreach (int index in faces)
            {
                writer.Write(index);
            }
        }

        using var md5 = MD5.Create();
        return new HashedMeshGraphic(vertices, faces, new Guid(md5.ComputeHash(stream.ToArray())));
    }

    private static long Quantize(double value) => (long)Math.Round(value / Step, MidpointRounding.AwayFromZero);
}
