/*
 * Collects points into a running axis-aligned extent and turns it into a BoundingBox2D. The
 * stack-only ValueBuilder and the class Builder each hold a BuilderInternal and forward every call
 * to it, so both follow the same rules, and BoundingBox2D's static Create methods use
 * BuilderInternal directly. Points may be added in any order before Build, and Build leaves the
 * collected extent unchanged.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common
{
    public readonly partial struct BoundingBox2D
    {
        /// <summary>
        /// As a ref struct this builder lives only on the stack, so it cannot be boxed, captured by
        /// a lambda or kept in a class field; use Builder when it must outlive the method.
        /// </summary>
        [PublicAPI]
        public ref struct ValueBuilder
        {
            /// <summary>
            /// Must stay non-readonly: calling mutating methods on a readonly struct field would
            /// work on a defensive copy and drop every added point.
            /// </summary>
            private BuilderInternal _innerBuilder;

            public ValueBuilder() => this._innerBuilder = new BuilderInternal();

            public void AddPoint(Position2D point) => _innerBuilder.AddPoint(point);
            public void AddPoints(IEnumerable<Position2D> points)
            {
                Guard.ThrowIf.Argument.IsNull(points);
                _innerBuilder.AddPoints(points);
            }

            public void AddPoints(ConstantList<Position2D> points)
            {
                Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);
                _innerBuilder.AddPoints(points);
            }

            [Pure]
            public BoundingBox2D Build() => _innerBuilder.Build();

            [Pure]
            public bool IsValid() => _innerBuilder.IsValid();
        }

        private partial struct BuilderInternal
        {
            private Meter _maxX;
            private Meter _minX;
            private Meter _maxY;
            private Meter _minY;

            /// <summary>
            /// Extremes start inverted, max at Meter.MinValue and min at Meter.MaxValue, so the
            /// first point overwrites all four; adding (1,5) then (3,2) leaves X from 1 to 3 and Y
            /// from 2 to 5.
            /// </summary>
            public BuilderInternal()
            {
                _maxX = Meter.MinValue;
                _minX = Meter.MaxValue;

                _maxY = Meter.MinValue;
                _minY = Meter.MaxValue;
            }

            public void AddPoint(Position2D point)
            {
                _maxX = Meter.Max(_maxX, point.X);
                _minX = Meter.Min(_minX, point.X);

                _maxY = Meter.Max(_maxY, point.Y);
                _minY = Meter.Min(_minY, point.Y);
            }


            public void AddPoints(IEnumerable<Position2D> points)
            {
                Guard.ThrowIf.Argument.IsNull(points);
                // Lists are walked by index; any other sequence falls back to foreach in
                // AddPointsAsEnumerable.
                if (points is IReadOnlyList<Position2D> pointsReadOnlyList)
                {
                    for (var i = 0; i < pointsReadOnlyList.Count; i++) AddPoint(pointsReadOnlyList[i]);
                    return;
                }

                this.AddPointsAsEnumerable(points);
            }

            public void AddPoints(ConstantList<Position2D> points)
            {
                Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);
                foreach (var point in points) AddPoint(point);
            }


            private void AddPointsAsEnumerable(IEnumerable<Position2D> points)
            {
                foreach (var point in points) AddPoint(point);
            }

            [Pure]
            public BoundingBox2D Build()
            {
                // When IsValid reports false, None is returned instead of a box from the extremes
                // currently held.
                if (!IsValid()) return BoundingBox2D.None;
                var max = new Position2D(_maxX, _maxY);
                var min = new Position2D(_minX, _minY);
                // The BoundingBox2D constructor takes the max corner before the min corner.
                return new BoundingBox2D(in max, in min);
            }
        }

        /// <summary>
        /// Heap counterpart of ValueBuilder that can be stored and passed around; its only state is
        /// the BuilderInternal.
        /// </summary>
        [PublicAPI]
        public class Builder
        {
            private BuilderInternal _innerBuilder;

            public Builder() => this._innerBuilder = new BuilderInternal();

            private Builder(BuilderInternal innerBuilder) => this._innerBuilder = innerBuilder;

            public void AddPoint(Position2D point) => _innerBuilder.AddPoint(point);
            public void AddPoints(IEnumerable<Position2D> points)
            {
                Guard.ThrowIf.Argument.IsNull(points);
                _innerBuilder.AddPoints(points);
            }

            public void AddPoints(ConstantList<Position2D> points)
            {
                Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);
                _innerBuilder.AddPoints(points);
            }

            [Pure]
            public BoundingBox2D Build() => _innerBuilder.Build();

            [Pure]
            public bool IsValid() => _innerBuilder.IsValid();
        }
    }
}
