using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils.Geometry;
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

        /// <summary>
        /// The room is tested as one walled zone, so nothing is known to stay free of overlaps.
        /// </summary>
        public bool NothingCanOverlap => false;

        /// <summary>
        /// The model is read through the CAD side, so tests stay on the UI thread.
        /// </summary>
        public bool CanTestOutsideUiThread => false;

        /// <summary>
        /// The wall points of the room, taken from its base point.
        /// </summary>
        public IReadOnlyList<Point3d> ContourPoints => _wallPoints;

        public BoundBox2d ZoneBounds
        {
            get
            {
                var bounds = GetModelBounds();
                // Empty bounds map to a default box. Z is ignored.
                return bounds.IsEmpty ? default : new(bounds.X, bounds.Y, bounds.X + bounds.SizeX, bounds.Y + bounds.SizeY);
            }
        }

        /// <summary>
        /// A room tester holds only the walls of the room, no obstacles inside it.
        /// </summary>
        public bool IsPointInsideObstacle(Point3d point) => false;

        private readonly IReadOnlyList<Point3d> _wallPoints;
    }
}
