using Autodesk.Revit.DB;

using Prisarix.Geometry.Objects;

namespace Prisarix.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Расширения для <see cref="Vector3D"/>
    /// </summary>
    public static class Vector3DExtensions
    {
        /// <summary>
        /// Конвертировать в <see cref="XYZ"/>
        /// </summary>
        public static XYZ ToXyz(this Vector3D vector)
        {
            // Components are copied unchanged because vectors, unlike positions, carry no length
            // unit.
            return new XYZ(vector.X, vector.Y, vector.Z);
        }
    }
}
