using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing
{
    /// <summary>
    /// Tests room containment against the contour's curve points taken from its base point.
    /// </summary>
    public sealed class RoomRayHitTester : RayHitTester, IContourRayHitTester
    {
        /// <summary>
        /// The model is built by the base constructor call, which runs before the null check on the
        /// builder.
        /// </summary>
        public RoomRayHitTester(RayHitLayer parameters, IRoomRayHitModelBuilder roomRayHitModelBuilder) : base(roomRayHitModelBuilder.CreateRayHitModel(parameters.Contour, parameters.HeightMm))
        {
            Guard.ThrowIf.Argument.IsNull(roomRayHitModelBuilder, nameof(roomRayHitModelBuilder));
            // Throws when the contour is not an IAreaContour.
            _wallPoints = ((IAreaContour)parameters.Contour).CurvePntsFromBasePoint;
            BasePoint = parameters.Contour.GetBasePoint();
        }

        public Point3d BasePoint { get; }

        /// <summary>
        /// By default, points lying on the walls count as inside.
        /// </summary>
        public bool IsPointInsideContour(Point3d point, bool considerPointOnWalls = true)
        {
            return IsPointInsideChecker.IsPointInside(point, _wallPoints, considerPointOnWalls);
        }

        private readonly IReadOnlyList<Point3d> _wallPoints;
    }
}
