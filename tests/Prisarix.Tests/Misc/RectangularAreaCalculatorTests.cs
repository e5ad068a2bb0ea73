/*
 * Runs RectangularAreaCalculator on two flat contours given in metres. A 10 by 4 rectangle must
 * come back as its own four corners with a zero mismatch rate, and an L-shape must report a clear
 * mismatch.
 */
using System.Linq;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;
using Xunit;
using Calculator = Prisarix.RectangularAreaCalculator.RectangularAreaCalculator;

namespace Prisarix.Tests.Misc
{
    public class RectangularAreaCalculatorTests
    {
        private static Position3D At(double x, double y)
        {
            // Every point gets z = 0, so both contours lie flat in one plane.
            return new Position3D(Coordinate.FromM(x), Coordinate.FromM(y), Coordinate.FromM(0));
        }

        [Fact]
        public void ARectangularContourGivesItselfWithNoMismatchAndAnLShapeSome()
        {
            var rectangle = Calculator.Calculate(new[] { At(0, 0), At(10, 0), At(10, 4), At(0, 4) });
            // The L-shape is a 10 by 10 square less a 6 by 6 corner: 10·4 + 4·6 = 64 m².
            var lShape = Calculator.Calculate(new[] { At(0, 0), At(10, 0), At(10, 4), At(4, 4), At(4, 10), At(0, 10) });

            Assert.Equal(4, rectangle.Points.Count);
            var xs = rectangle.Points.Select(p => p.X.GetValueInM().Value).ToList();
            var ys = rectangle.Points.Select(p => p.Y.GetValueInM().Value).ToList();
            // Compared to six decimal places, so floating point rounding alone does not fail the
            // test.
            Assert.Equal(0, xs.Min(), 6);
            Assert.Equal(10, xs.Max(), 6);
            Assert.Equal(0, ys.Min(), 6);
            Assert.Equal(4, ys.Max(), 6);
            // The rate carried in Efficiency is the mismatch area over the contour area: 0 is a perfect fit.
            Assert.Equal(0, rectangle.Efficiency.GetValueInParts().Value, 6);
            // A rate above 0.1 of 64 m² means over 6.4 m² of mismatch.
            Assert.True(lShape.Efficiency.GetValueInParts().Value > 0.1);
        }
    }
}
