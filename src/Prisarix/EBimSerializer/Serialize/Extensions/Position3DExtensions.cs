/*
 * Turns a Position3D back into a Point3d by reading each coordinate in metres, the reverse of
 * Point3dExtensions.ToPosition. The guard rejects a null position.
 */
using Prisarix.Geometry.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.EBimSerializer.Serialize.Extensions
{
    public static class Position3DExtensions
    {
        public static Point3d ToPoint3d (this Position3D position3D)
        {
            Guard.ThrowIf.Argument.IsNull (position3D, nameof (position3D));
            double xInMeters = position3D.X.GetValueInM ().Value;
            double yInMeters = position3D.Y.GetValueInM ().Value;
            double zInMeters = position3D.Z.GetValueInM ().Value;
            return new Point3d (xInMeters, yInMeters, zInMeters);
        }
    }
}
