/*
 * Public result of the calculation: exactly four corner positions and the fit's efficiency. Both
 * are checked for null, and the four points are counted and copied into a read-only list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RectangularAreaCalculator
{
    public sealed class RectangleArea
    {
        public RectangleArea(IReadOnlyCollection<Position2D> points, Efficiency efficiency)
        {
            Guard.ThrowIf.Argument.IsNull(points, nameof(points));
            Guard.ThrowIf.Argument.IsNull(efficiency, nameof(efficiency));

            if (points.Count != 4)
            {
                throw new ArgumentException($"{nameof(points)}.{nameof(points.Count)} must be equals 4");
            }

            Points = new List<Position2D>(points).AsReadOnly();
            Efficiency = efficiency;
        }

        public Efficiency Efficiency { get; }

        public ReadOnlyCollection<Position2D> Points { get; }

        /// <summary>
        /// Averages corners 0 and 2, which are diagonally opposite in the order the calculator
        /// emits them.
        /// </summary>
        public Position2D Center => ((Points[0].ToPoint() + Points[2].ToVector()) * 0.5).ToPosition();
    }
}
