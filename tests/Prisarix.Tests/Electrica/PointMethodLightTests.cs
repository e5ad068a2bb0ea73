using System;
using System.Linq;
using Moq;
using Prisarix.Acad.RayTracing;
using Prisarix.CAE.DotFields;
using Prisarix.Electrica.Calc.LightCalcPM;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The light calculation of a room by the point method (the calculator each zone job of LpmProgressCalculation runs):
    /// a luminaire's direct illuminance at each grid point is I·cosλ/(K·r²), a point inside an obstacle gets nothing, a point
    /// the luminaire cannot reach gets no direct light, and the reflected share is spread over the lit points.
    /// </summary>
    public sealed class PointMethodLightTests
    {
        [Fact]
        public void Each_point_gets_the_inverse_square_illuminance_and_the_reflected_share_is_spread_over_the_lit_points()
        {
            // A 4 x 4 m room, grid step 1 m: nine points at the floor; one luminaire without a curve (3000 lm spread over the
            // lower hemisphere) 2.5 m above the centre, K = 1.25; its emergency flux is 300 lm.
            var room = new[] { new Point3d(-2000, -2000, 0), new Point3d(2000, -2000, 0), new Point3d(2000, 2000, 0), new Point3d(-2000, 2000, 0) };
            var hitTester = new Mock<IContourRayHitTester>();
            hitTester.Setup(h => h.IsPointInsideObstacle(It.IsAny<Point3d>())).Returns<Point3d>(p => p.X == 1000 && p.Y == 1000);
            hitTester.Setup(h => h.IsPointReachable(It.IsAny<Point3d>(), It.IsAny<Point3d>())).Returns<Point3d, Point3d>((_, p) => p.X != -1000 || p.Y != 0);
            var plan = new DotFieldGridPlan(new BoundBox2d(-2000, -2000, 2000, 2000), 1000, 1000, 0, room);
            var lamp = new LpmLightingSnapshot(new Point3d(0, 0, 2500), new Point3d(0, 0, -1), new Point3d(1, 0, 0),
                LpmLightingModes.Normal | LpmLightingModes.Emergency, 0.5, new LpmLightingPhotometry(null, 3000, 300));
            var processed = 0;

            var grid = ElPointMethodLightCalculator.Compute(new LpmComputeContext(hitTester.Object, plan, new[] { lamp }, 1.25), () => processed++);

            Func<double, double, double> direct = (x, y) =>
            {
                var r = Math.Sqrt(x * x + y * y + 2.5 * 2.5);
                return 3000 / (2 * Math.PI) * (2.5 / r) / (1.25 * r * r);
            };
            Assert.Equal(1, processed);
            Assert.Equal(9, grid.NormalPoints.Count);
            var at = grid.NormalPoints.ToDictionary(p => (p.Point.X, p.Point.Y));
            Assert.Equal(direct(0, 0), at[(0, 0)].Edirect, 6);
            Assert.Equal(direct(1, 0), at[(1000, 0)].Edirect, 6);
            Assert.Equal(direct(1, 1), at[(-1000, -1000)].Edirect, 6);
            Assert.True(at[(1000, 1000)].IsObstacle);
            Assert.Equal(0, at[(1000, 1000)].Amplitude);
            Assert.Equal(0, at[(-1000, 0)].Edirect);

            // The unreachable point's light still counts in the reflected total: 8 lit points, coefficient 0.5.
            var lit = new[] { (0, 0), (1, 0), (-1, 0), (0, 1), (0, -1), (1, -1), (-1, 1), (-1, -1) };
            var reflected = lit.Sum(p => direct(p.Item1, p.Item2)) * 0.5 / 8;
            Assert.Equal(reflected, at[(0, 0)].Erefl, 6);
            Assert.Equal(reflected, at[(-1000, 0)].Amplitude, 6);

            var emergency = grid.EmergencyPoints.Single(p => p.Point.X == 0 && p.Point.Y == 0);
            Assert.Equal(direct(0, 0) / 10, emergency.Edirect, 6);
        }

        [Fact]
        public void A_luminaire_of_the_normal_mode_only_leaves_the_emergency_grid_dark()
        {
            var room = new[] { new Point3d(0, 0, 0), new Point3d(2000, 0, 0), new Point3d(2000, 2000, 0), new Point3d(0, 2000, 0) };
            var hitTester = new Mock<IContourRayHitTester>();
            hitTester.SetupGet(h => h.NothingCanOverlap).Returns(true);
            var plan = new DotFieldGridPlan(new BoundBox2d(0, 0, 2000, 2000), 1000, 1000, 800, room);
            var lamp = new LpmLightingSnapshot(new Point3d(1000, 1000, 3000), new Point3d(0, 0, -1), new Point3d(1, 0, 0),
                LpmLightingModes.Normal, 0, new LpmLightingPhotometry(null, 1000, 1000));

            var grid = ElPointMethodLightCalculator.Compute(new LpmComputeContext(hitTester.Object, plan, new[] { lamp, LpmLightingSnapshot.Skipped }, 1), null);

            var point = Assert.Single(grid.NormalPoints);
            Assert.Equal(1000 / (2 * Math.PI) / (2.2 * 2.2), point.Edirect, 6);
            Assert.Equal(0, point.Erefl);
            Assert.Equal(0, Assert.Single(grid.EmergencyPoints).Amplitude);
        }
    }
}
