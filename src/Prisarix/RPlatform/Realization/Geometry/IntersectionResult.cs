/*
 * Wraps a host IntersectionResult and converts its values when read. The distance is read as feet,
 * the UV point is wrapped, and the XYZ point becomes a Point3D.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.Geometry;
using Distance = Prisarix.ValueObjects.Common.Distance;
using Point3D = Prisarix.Geometry.Objects.Point3D;
using Xyz = Prisarix.RPlatform.Realization.Extensions.RevitXyzExtensions;

namespace Prisarix.RPlatform.Realization.Geometry
{
    public sealed class IntersectionResult : IIntersectionResult
    {
        private readonly Autodesk.Revit.DB.IntersectionResult _revitIntersection;

        public IntersectionResult(Autodesk.Revit.DB.IntersectionResult revitIntersection)
        {
            Guard.ThrowIf.Argument.IsNull(revitIntersection, nameof(revitIntersection));
            _revitIntersection = revitIntersection;
        }

        /// <summary>
        /// The host distance is taken as feet, so a raw 2.5 becomes a Distance of 2.5 ft.
        /// </summary>
        public Distance Distance => Distance.FromFt(_revitIntersection.Distance);

        public IUvPoint UvPoint => new UvPoint(_revitIntersection.UVPoint);

        /// <summary>
        /// A new Point3D is built from the host XYZ point on each read.
        /// </summary>
        public Point3D Position =>
            Xyz.ToPoint3D(_revitIntersection
                .XYZPoint);
    }
}
