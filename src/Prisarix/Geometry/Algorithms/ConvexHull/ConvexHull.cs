using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Geometry.Objects;

namespace Prisarix.Geometry.Algorithms.ConvexHull
{
    /// <summary>
    ///     Оболочка сложного контура
    /// </summary>
    [PublicAPI]
    public sealed class ConvexHull
    {
        /// <summary>
        ///     Строит выпуклую оболочку.
        /// </summary>
        /// <param name="allPoints">Все точки, которые могут входить в выпуклую оболочку.</param>
        /// <param name="algorithm">Алгоритм построения оболочки</param>
        /// <exception cref="ArgumentNullException">Если allPoints или algorithm == null</exception>
        /// <exception cref="ArgumentException">Если в контуре меньше трех точек</exception>
        public ConvexHull([NotNull] IReadOnlyCollection<Point2D> allPoints, [NotNull] IConvexHullAlgorithm algorithm)
        {
            Guard.ThrowIf.Argument.IsNull(allPoints, nameof(allPoints));
            Guard.ThrowIf.Argument.IsNull(algorithm, nameof(algorithm));
            // Counts input points before the algorithm runs, duplicates included.
            if (allPoints.Count < 3)
            {
                throw new ArgumentException("The contour must consist of at least 3 points");
            }

            // The Scan result is stored as-is. CalculateArea needs it to list the hull vertices in
            // order around the boundary.
            Points = algorithm.Scan(allPoints);
        }

        /// <summary>
        ///     Получает точки выпуклой оболочки.
        /// </summary>
        [NotNull, ItemNotNull]
        public IReadOnlyList<Point2D> Points { get; }

        /// <summary>
        ///     Считает площадь выпуклого контура.
        ///     Считается по формуле Гаусса - площадь неоднородного многоугольника
        /// </summary>
        /// <returns>Площадь.</returns>
        [Pure]
        public Prisarix.ValueObjects.Common.Square CalculateArea()
        {
            double sum = 0;
            for (var i = 0; i < Points.Count; i++)
            {
                // Shoelace formula: cross products of consecutive vertices, with the last vertex
                // paired back with the first.
                sum += Points[i].ToVector()
                                .CrossProduct(Points[i == Points.Count - 1 ? 0 : i + 1].ToVector());
            }

            // Abs makes the area independent of winding direction. Example: (0,0), (1,0), (1,1),
            // (0,1) sum to 2, giving 1 m². Coordinates are taken as meters.
            return Prisarix.ValueObjects.Common.Square.FromM2(Math.Abs(sum) / 2);
        }
    }
}
