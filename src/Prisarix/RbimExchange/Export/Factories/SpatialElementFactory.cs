/*
 * Converts spatial elements into SpatialElement records. Each record holds the unique id, number,
 * room name, the level's unique id, the unbounded height in millimetres, and a flat outline in
 * millimetres. The outline is taken from the first boundary loop only. All its Z values are 0, and
 * it is closed by repeating the first start point at the end. The message queue is flushed before
 * the loop and at every hundredth element. Cancellation returns the records built so far.
 */
namespace Prisarix.RbimExchange.Export.Factories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RBim.RPlatform.Geometry;
    using RBim.RPlatform.Types.Common;
    using Data;
    using Prisarix.Extensions;
    using Geometry.Objects;
    using Guard;
    using Interfaces;

    public sealed class SpatialElementFactory : ISpatialElementFactory
    {
        public IReadOnlyList<SpatialElement> Create(
            IReadOnlyCollection<ISpatialElement> revitSpatialElements,
            System.Action flushMessageQueue,
            System.Threading.CancellationToken token)
        {
            // Only null is rejected here, so an empty collection simply yields an empty list,
            // unlike LevelFactory.
            ThrowIf.Argument.IsNull(revitSpatialElements, nameof(revitSpatialElements));
            ThrowIf.Argument.IsNull(flushMessageQueue, nameof(flushMessageQueue));

            var spatialElements = new List<SpatialElement>();
            var count = 0;

            flushMessageQueue();
            foreach (var revitSpatialElement in revitSpatialElements)
            {
                count++;

                if (token.IsCancellationRequested)
                {
                    return spatialElements;
                }

                if (count % 100 == 0)
                {
                    flushMessageQueue();
                }

                spatialElements.Add(GetSpatialElement(revitSpatialElement));
            }

            return spatialElements;
        }

        private SpatialElement GetSpatialElement(ISpatialElement spatialElement)
        {
            var spatialElementLevel = spatialElement.RevitLevel;
            // An element with no level fails the guard, which ends the whole Create call rather
            // than skipping that element.
            ThrowIf.Variable.IsNull(spatialElementLevel, nameof(spatialElementLevel));

            var spatialElementUniqueId = spatialElement.UniqueId;
            var spatialElementNumber = spatialElement.Number;
            var spatialElementName = spatialElement.RoomName;
            var outerContour = GetOuterContour(spatialElement.GetBoundarySegments());
            // Height is carried separately from the outline because the contour points are
            // flattened to Z of 0.
            var unboundedHeight = spatialElement.UnboundedHeight.GetValueInMm().Value;
            var spatialElementLevelUniqueId = spatialElementLevel.UniqueId;

            return new SpatialElement(spatialElementUniqueId, spatialElementNumber, spatialElementName, outerContour, spatialElementLevelUniqueId, unboundedHeight);
        }

        private List<Point3D> GetOuterContour(IReadOnlyCollection<IReadOnlyCollection<ICurve>> boundarySegments)
        {
            var points = new List<Point3D>();

            // With no boundary segments, or an empty first loop, the outline is an empty list.
            if (boundarySegments.IsEmpty())
            {
                return points;
            }

            // Only the first boundary loop is used; any further loops are ignored.
            var first = boundarySegments.First();
            if (first.IsEmpty())
            {
                return points;
            }

            var firstPoint = first.First().GetStartPoint();
            var firstPointInMm = new Point3D(firstPoint.X.GetValueInMm().Value, firstPoint.Y.GetValueInMm().Value, 0);

            foreach (var curve in first)
            {
                // The points of each curve are appended in loop order, with Z dropped to 0.
                points.AddRange(curve.GetPoints().Select(point => new Point3D(point.X.GetValueInMm().Value, point.Y.GetValueInMm().Value, 0)));
            }

            // Repeating the first start point makes the outline end where it starts.
            points.Add(firstPointInMm);

            return points;
        }
    }
}
