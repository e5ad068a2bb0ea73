/*
 * Extension methods that turn a Vector3D into a Point3d. One copies the coordinates as they are;
 * the other scales each by 1000 from metres to millimetres, so 1.5 becomes 1500.
 */
namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport;

using Prisarix.Geometry.Objects;
using Prisarix.Utils.Point3d;

internal static class VectorToPointConvertor
{
    private const int MmInMeter = 1000;

    internal static Point3d ConvertFromMToMm(this Vector3D vector)
    {
        return new Point3d(vector.X * MmInMeter, vector.Y * MmInMeter, vector.Z * MmInMeter);
    }

    internal static Point3d ConvertToPoint(this Vector3D vector)
    {
        return new Point3d(vector.X, vector.Y, vector.Z);
    }
}
