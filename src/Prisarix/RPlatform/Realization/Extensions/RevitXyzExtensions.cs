using Autodesk.Revit.DB;

using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Расширения для <see cref="XYZ"/>
    /// </summary>
    public static class RevitXyzExtensions
    {
        /// <summary>
        /// Конвертировать в <see cref="Point3D"/>
        /// </summary>
        public static Point3D ToPoint3D(this XYZ xyz)
        {
	        Guard.ThrowIf.Argument.IsNull(xyz, nameof(xyz));
			// Built through Position3D so the conversion from feet happens in one place.
			return xyz.ToPosition3D().ToPoint();
        }

        /// <summary>
        /// Конвертировать в <see cref="Position3D"/>
        /// </summary>
        public static Position3D ToPosition3D(this XYZ xyz)
        {
            Guard.ThrowIf.Argument.IsNull(xyz, nameof(xyz));
            // Revit XYZ values are in feet, so each component goes through Coordinate.FromFt.
            return new Position3D(Coordinate.FromFt(xyz.X), Coordinate.FromFt(xyz.Y), Coordinate.FromFt(xyz.Z));
        }

        /// <summary>
        /// Конвертировать в <see cref="Vector3D"/>
        /// </summary>
        public static Vector3D ToVector3D(this XYZ xyz)
        {
            Guard.ThrowIf.Argument.IsNull(xyz, nameof(xyz));
            // Direction components have no length unit, so no feet conversion is applied, unlike
            // ToPosition3D.
            return new Vector3D(xyz.X, xyz.Y, xyz.Z);
        }
    }
}
