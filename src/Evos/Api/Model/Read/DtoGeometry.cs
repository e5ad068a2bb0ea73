using System;
using Prisarix.Common.ValueObjects.Common;
using Position3D = Prisarix.Common.ValueObjects.Common.Position3D;
using Point3D = Prisarix.Geometry.Objects.Point3D;
using MeterAccess = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter;

namespace Evos.Api.Model.Read;

// The conversions of the read DTOs to the CAD geometry, kept apart from their values so that the values also
// compile in the CDS HTTP server, where that geometry does not.

public sealed partial class DtoPoint3d
{
    /// <summary> The point. </summary>
    public Point3D ToPoint3d() => new Point3D(X, Y, Z);
}

public sealed partial class DtoTransformationMatrix
{
    /// <summary>
    /// The matrix of these values.
    /// </summary>
    public TransformationMatrix ToTransformationMatrix()
    {
        double[] v = MatrixValues ?? throw new InvalidOperationException("The matrix has no values.");
        if (v.Length != ValueCount)
        {
            throw new InvalidOperationException($"A matrix has {ValueCount} values, not {v.Length}.");
        }
        return new TransformationMatrix(
            new Position3D(MeterAccess.FromMeter(v[0]), MeterAccess.FromMeter(v[1]), MeterAccess.FromMeter(v[2])),
            new Vector3(v[3], v[4], v[5]),
            new Vector3(v[6], v[7], v[8]),
            new Vector3(v[9], v[10], v[11]));
    }

    /// <summary>
    /// The values of <paramref name="matrix"/>.
    /// </summary>
    public static DtoTransformationMatrix FromTransformationMatrix(TransformationMatrix matrix)
    {
        if (matrix == null) throw new ArgumentNullException(nameof(matrix));
        Position3D t = matrix.Translation;
        Vector3 x = matrix.XAxis();
        Vector3 y = matrix.YAxis();
        Vector3 z = matrix.ZAxis();
        return new DtoTransformationMatrix
        {
            MatrixValues = new[]
            {
                MeterAccess.ValueInMeter(t.X), MeterAccess.ValueInMeter(t.Y), MeterAccess.ValueInMeter(t.Z),
                x.X, x.Y, x.Z, y.X, y.Y, y.Z, z.X, z.Y, z.Z,
            },
        };
    }
}

/// <summary>
/// Applies the matrices of the exchange server to points.
/// </summary>
public static class DtoTransformationMatrixExtensions
{
    /// <summary>
    /// <paramref name="point"/> (in metres) moved by <paramref name="matrix"/>: the translation plus the
    /// point's coordinates along the matrix axes.
    /// </summary>
    public static Point3D Apply(this TransformationMatrix matrix, Point3D point)
    {
        if (matrix == null) throw new ArgumentNullException(nameof(matrix));
        Position3D t = matrix.Translation;
        Vector3 x = matrix.XAxis();
        Vector3 y = matrix.YAxis();
        Vector3 z = matrix.ZAxis();
        return new Point3D(
            MeterAccess.ValueInMeter(t.X) + point.X * x.X + point.Y * y.X + point.Z * z.X,
            MeterAccess.ValueInMeter(t.Y) + point.X * x.Y + point.Y * y.Y + point.Z * z.Y,
            MeterAccess.ValueInMeter(t.Z) + point.X * x.Z + point.Y * y.Z + point.Z * z.Z);
    }
}
