/*
 * Wraps a Revit arc as an IArc on top of the general Curve wrapper, adding its normal and centre
 * in the platform's geometry types.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using RArc = Autodesk.Revit.DB.Arc;

// ReSharper disable CheckNamespace
namespace Prisarix.RPlatform.Realization.Geometry
{
    internal sealed class Arc : Curve, IArc
    {
        private RArc RevitArc { get; }

        public Arc(RArc revitArc) : base(revitArc)
        {
            Guard.ThrowIf.Argument.IsNull(revitArc, nameof(revitArc));
            RevitArc = revitArc;
        }

        /// <summary>
        /// The Revit normal is converted to a point first and then to a vector.
        /// </summary>
        public Vector3D Normal => RevitArc.Normal.ToPoint3D().ToVector();

        public Point3D Center => RevitArc.Center.ToPoint3D();
    }
}
