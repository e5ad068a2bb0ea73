/*
 * Wraps a Revit curve as ICurve and gives its end points, tessellation, length, projection,
 * distance and evaluation in platform types. Lengths come back in feet through Distance.FromFt.
 * Arc and other subclasses add what is special to their shapes.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.ValueObjects.Common;
using RCurve = Autodesk.Revit.DB.Curve;

// ReSharper disable CheckNamespace
namespace Prisarix.RPlatform.Realization.Geometry
{
    internal class Curve : GeometryObject, ICurve
    {
        public RCurve RevitCurve { get; }

        public Curve(RCurve revitCurve) : base(revitCurve)
        {
            Guard.ThrowIf.Argument.IsNull(revitCurve, nameof(revitCurve));
            RevitCurve = revitCurve;
        }

        /// <summary>
        /// Revit numbers a curve's ends 0 for the start and 1 for the end.
        /// </summary>
        public Position3D GetStartPoint() => RevitCurve.GetEndPoint(0).ToPosition3D();

        public Position3D GetEndPoint() => RevitCurve.GetEndPoint(1).ToPosition3D();

        /// <summary>
        /// Virtual so a subclass can return its points another way; the tessellated points
        /// approximate the curve.
        /// </summary>
        public virtual IList<Position3D> GetPoints() => RevitCurve.Tessellate().Select(p => p.ToPosition3D()).ToList();

        public Distance Length => Distance.FromFt(RevitCurve.Length);

        public IIntersectionResult Project(Position3D point)
        {
            var revitIntersectionResult = RevitCurve.Project(point.ToXyz());
            // Revit gives null when the point cannot be projected, and the null is passed on to
            // the caller.
            return revitIntersectionResult != null ? new IntersectionResult(revitIntersectionResult) : null;
        }

        public Distance DistanceTo(Position3D point)
        {
            return Distance.FromFt(RevitCurve.Distance(point.ToXyz()));
        }

        /// <summary>
        /// With normalized true, the parameter runs from 0 at the start to 1 at the end; otherwise
        /// it is Revit's raw curve parameter.
        /// </summary>
        public Position3D Evaluate(double parameter, bool normalized)
        {
            return RevitCurve.Evaluate(parameter, normalized).ToPosition3D();
        }

        public double GetEndParameter(int index)
        {
            return RevitCurve.GetEndParameter(index);
        }
    }
}
