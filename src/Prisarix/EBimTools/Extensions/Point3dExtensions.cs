using Prisarix.Geometry.Objects;
using Prisarix.Utils.Point3d;
using Prisarix.ValueObjects.Common;

namespace Prisarix.EBimTools.Extensions;

/// <summary>
/// Расширения.
/// </summary>
public static class Point3dExtensions
{
    /// <summary>
    /// Преобразовать в точку.
    /// </summary>
    /// <param name="point"> Параметры точки. </param>
    public static Position3D ToPosition3DFromMm(this Point3d point)
    {
        // Coordinates are read as millimetres here; feeding values in other units would scale the
        // position wrongly.
        return new Position3D(Coordinate.FromMm(point.X), Coordinate.FromMm(point.Y), Coordinate.FromMm(point.Z));
    }

    /// <summary>
    /// Преобразовать в точку в виде вектора.
    /// </summary>
    /// <param name="point"> Параметры точки. </param>
    public static Vector3D ToVector(this Point3d point)
    {
        // Components are copied as raw doubles with no unit conversion, unlike the position
        // conversion above.
        return new Vector3D(point.X, point.Y, point.Z);
    }
}
