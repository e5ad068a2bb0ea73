/*
 * Internal result of one calculation: the four corners, copied into a read-only list, and the
 * rate, which is the symmetric difference over the contour area.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prisarix.RectangularAreaCalculator
{
    internal sealed class InnerRectangleArea
    {
        public InnerRectangleArea(IEnumerable<Vector2D> points, double rate)
        {
            Points = new List<Vector2D>(points).AsReadOnly();
            Rate = rate;
        }
        
        public double Rate { get; }

        public ReadOnlyCollection<Vector2D> Points { get; }
    }
}
