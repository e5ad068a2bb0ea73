/*
 * Tracks the axis-aligned region of the X–Y plane that a k-d tree node covers, starting unbounded
 * and narrowed by Split at each level. SquareDistanceTo gives the squared distance from a point to
 * the nearest spot in the region. The nearest-neighbour search uses that value as a lower bound
 * for every element inside.
 */
using JetBrains.Annotations;
using System;

namespace Prisarix.Geometry.Trees.KdTree
{
    internal sealed class SpaceRectangle<TPoint>
    {
        private readonly IPointOperations<TPoint> _pointOperations;

        private double MinX { get; }

        private double MaxX { get; }

        private double MinY { get; }

        private double MaxY { get; }

        public SpaceRectangle(IPointOperations<TPoint> pointOperations)
        {
            Guard.ThrowIf.Argument.IsNull(pointOperations, nameof(pointOperations));

            _pointOperations = pointOperations;

            // Infinite bounds make the root region the whole plane. For a finite point, the
            // comparisons against them are false, so SquareDistanceTo adds nothing on an open
            // side.
            MinX = double.NegativeInfinity;
            MaxX = double.PositiveInfinity;

            MinY = double.NegativeInfinity;
            MaxY = double.PositiveInfinity;
        }

        private SpaceRectangle(
            double minX,
            double maxX,
            double minY,
            double maxY,
            IPointOperations<TPoint> pointOperations
        )
        {
            Guard.ThrowIf.Argument.IsNull(pointOperations, nameof(pointOperations));

            _pointOperations = pointOperations;

            if (minX > maxX
                || minY > maxY
            )
            {
                throw new ArgumentException("Min value must be less then max value");
            }

            MinX = minX;
            MaxX = maxX;

            MinY = minY;
            MaxY = maxY;
        }

        [Pure]
        public SpaceRectangle<TPoint> Split(bool splitByX, bool getGreater, double value)
        {
            // When getGreater is set, the lower bound rises to value, keeping the side where the
            // right child's elements fall. Otherwise the upper bound drops to value.
            if (splitByX)
            {
                return getGreater
                    ? new SpaceRectangle<TPoint>(value, MaxX, MinY, MaxY, _pointOperations)
                    : new SpaceRectangle<TPoint>(MinX, value, MinY, MaxY, _pointOperations);
            }

            return getGreater
                ? new SpaceRectangle<TPoint>(MinX, MaxX, value, MaxY, _pointOperations)
                : new SpaceRectangle<TPoint>(MinX, MaxX, MinY, value, _pointOperations);
        }

        [Pure]
        public double SquareDistanceTo(TPoint point)
        {
            double deltaX = 0;
            double deltaY = 0;

            var pointX = _pointOperations.GetCoordinate(point, Axis.X);
            var pointY = _pointOperations.GetCoordinate(point, Axis.Y);

            // The delta stays zero on any axis where the point lies within the bounds, and its
            // sign does not matter because it is squared. With X bounds [2, 5] and a point at x =
            // 7, deltaX is -2 and contributes 4.
            if (MinX > pointX)
            {
                deltaX = MinX - pointX;
            }
            else if (MaxX < pointX)
            {
                deltaX = MaxX - pointX;
            }

            if (MinY > pointY)
            {
                deltaY = MinY - pointY;
            }
            else if (MaxY < pointY)
            {
                deltaY = MaxY - pointY;
            }

            return (deltaX * deltaX) + (deltaY * deltaY);
        }
    }
}
