/*
 * Creates bound and unbound host lines from this library's points and vectors and wraps them as
 * ILine. The Position3D overloads check their point arguments for null; the Point3D overloads go
 * straight to the host call.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.Geometry
{
    sealed class LineFactory : ILineFactory
    {
        public ILine CreateBound(Position3D first, Position3D second)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            return new Line(Autodesk.Revit.DB.Line.CreateBound(first.ToXyz(), second.ToXyz()));
        }

        /// <summary>
        /// Unlike the Position3D overload, this one does no null check before converting.
        /// </summary>
        public ILine CreateBound(Point3D first, Point3D second)
        {
            return new Line(Autodesk.Revit.DB.Line.CreateBound(first.ToXyz(), second.ToXyz()));
        }

        /// <summary>
        /// An unbound line passes through position and runs along direction with no end points.
        /// </summary>
        public ILine CreateUnbound(Position3D position, Vector3D direction)
        {
            Guard.ThrowIf.Argument.IsNull(position, nameof(position));
            return new Line(Autodesk.Revit.DB.Line.CreateUnbound(position.ToXyz(), direction.ToXyz()));
        }

        public ILine CreateUnbound(Point3D point, Vector3D direction)
        {
            return new Line(Autodesk.Revit.DB.Line.CreateUnbound(point.ToXyz(), direction.ToXyz()));
        }
    }
}
