/*
 * Immutable pair of coordinates; X and Y are readonly fields set once by the constructor.
 */
namespace Prisarix.RectangularAreaCalculator
{
    internal struct InnerPoint2D
    {
        public InnerPoint2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public readonly double X;
        public readonly double Y;
    }
}
