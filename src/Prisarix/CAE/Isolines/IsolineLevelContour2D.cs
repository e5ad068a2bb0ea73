using System.Windows;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.CAE.Isolines
{
    /// <summary>
    /// Контур на уровне изобары в плоскости проекции: упорядоченный список вершин полилинии.
    /// </summary>
    public readonly struct IsolineLevelContour2D
    {
        public ConstantList<Point> Points { get; }

        /// <summary>
        /// Order follows the stitch walk, so consecutive points are joined by a segment.
        /// </summary>
        internal IsolineLevelContour2D(ConstantList<Point> points) => Points = points;
    }
}
