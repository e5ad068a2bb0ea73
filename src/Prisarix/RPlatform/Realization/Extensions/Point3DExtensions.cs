using Autodesk.Revit.DB;

using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Расширения для <see cref="Point3D"/>
    /// </summary>
    public static class Point3DExtensions
    {
        /// <summary>
        /// Конвертировать в <see cref="XYZ"/>
        /// </summary>
        public static Autodesk.Revit.DB.XYZ ToXyz(this Point3D point3D)
        {
            // Goes through Position3D so the conversion to feet is defined in one place.
            return point3D.ToPosition().ToXyz();
        }
    }
}
