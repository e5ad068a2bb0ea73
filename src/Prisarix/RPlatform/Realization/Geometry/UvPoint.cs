/*
 * Wraps a Revit UV value, a two-dimensional point in a surface's parameter space, behind IUvPoint
 * and keeps it available as RevitPoint.
 */
#region Usings

using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.Geometry;

#endregion

namespace Prisarix.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Реализует двумерную точку на профиле поверхности.
    /// </summary>
    public sealed class UvPoint : IUvPoint
    {
        #region Properties

        public UV RevitPoint { get; }

        #endregion

        #region Constructors

        public UvPoint(UV revitPoint)
        {
            // The guard check runs before the point is stored.
            Guard.ThrowIf.Argument.IsNull(revitPoint, nameof(revitPoint));

            RevitPoint = revitPoint;
        }

        #endregion
    }
}
