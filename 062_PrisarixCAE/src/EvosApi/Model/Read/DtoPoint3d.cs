using Prisarix.Geometry.Objects;

namespace Evos.Api.Model.Read;

/// <summary>
/// A point as the exchange server sends it, in metres.
/// </summary>
public sealed class DtoPoint3d
{
    /// <summary> The X coordinate. </summary>
    public double X { get; set; }

    /// <summary> The Y coordinate. </summary>
    public double Y { get; set; }

    /// <summary> The Z coordinate. </summary>
    public double Z { get; set; }

    /// <summary> The point. </summary>
    public Point3D ToPoint3d() => new Point3D(X, Y, Z);
}
