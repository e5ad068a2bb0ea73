/*
 * Converts a Position3D into a Revit XYZ by expressing each coordinate in feet, Revit's internal
 * length unit.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Расширения для <see cref="Position3D"/>
    /// </summary>
    public static class Position3DExtensions
    {
        /// <summary>
        /// Конвертировать в <see cref="Autodesk.Revit.DB.XYZ"/>
        /// </summary>
        public static Autodesk.Revit.DB.XYZ ToXyz(this Position3D position)
        {
            // Each axis is converted separately with GetValueInFt and its numeric Value is taken.
            // The three results become the X, Y and Z of the new XYZ.
            return new Autodesk.Revit.DB.XYZ(position.X.GetValueInFt().Value,
                                             position.Y.GetValueInFt().Value,
                                             position.Z.GetValueInFt().Value);
        }
    }
}
