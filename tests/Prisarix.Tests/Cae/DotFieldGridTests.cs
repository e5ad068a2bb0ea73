/*
 * Checks DotFieldGridBuilder over an L-shaped room and over a zone of no width. The settings fix
 * the minimum step at 100, and the result records every node the builder reports. The same
 * builder, room mock and result object serve both calls, so the second call also shows that
 * earlier result points are cleared.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad.RayTracing;
using Prisarix.CAE.DotFields;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The point grid that the dot-field calculations (illuminance, sound level) lay over a zone
    /// (DotFieldGridBuilder): the zone's bounds are split into steps, every node is reported, and the nodes inside the
    /// room's contour become the result points at the working height.
    /// </summary>
    public sealed class DotFieldGridTests
    {
        private sealed class Settings : DotFieldSettings
        {
            /// <summary>
            /// Far above the 81 nodes this zone gives, so the limit plays no part here.
            /// </summary>
            public override int GetMaxDotFieldPoints() => 10000;

            protected override double GetMinStep() => 100;
        }

        private sealed class Result : DotFieldResultData
        {
            /// <summary>
            /// H is the working height, which is why the result points below are expected at Z =
            /// 800.
            /// </summary>
            public Result() : base(new Settings { H = 800 })
            {
            }

            public List<(double X, double Y, bool Inside)> Nodes { get; } = new List<(double, double, bool)>();

            public override void OnAddGridPoint(double x, double y, bool inside) => Nodes.Add((x, y, inside));
        }

        [Fact]
        public void The_nodes_inside_an_L_shaped_room_become_points_and_a_zone_without_width_warns_and_gives_none()
        {
            var room = new Mock<IContourRayHitTester>();
            room.SetupGet(r => r.ZoneBounds).Returns(new BoundBox2d(0, 0, 1000, 1000));
            room.SetupGet(r => r.ContourPoints).Returns(new[]
            {
                new Point3d(0, 0, 0), new Point3d(1000, 0, 0), new Point3d(1000, 550, 0),
                new Point3d(550, 550, 0), new Point3d(550, 1000, 0), new Point3d(0, 1000, 0),
            });
            var messages = new Mock<IMessageBox>();
            var builder = new DotFieldGridBuilder(messages.Object);
            var result = new Result();

            Assert.True(builder.BuildGrid(result, room.Object));

            Assert.Equal(100, result.DotFieldSettings.StepX);
            // 81 nodes is a 9 by 9 grid over the 1000 by 1000 bounds, with the step asserted above
            // at 100.
            Assert.Equal(81, result.Nodes.Count);
            // The contour leaves out the corner beyond 550 on both axes, and its 16 nodes are 4 by
            // 4, so 81 − 16 = 65 result points remain.
            Assert.Equal(16, result.Nodes.Count(n => n.X >= 600 && n.Y >= 600 && !n.Inside));
            Assert.Equal(65, result.ResultPoints.Count);
            Assert.All(result.ResultPoints, p => Assert.Equal(800, p.Point.Z));

            // Width 0 along X.
            room.SetupGet(r => r.ZoneBounds).Returns(new BoundBox2d(0, 0, 0, 1000));
            Assert.False(builder.BuildGrid(result, room.Object));
            Assert.Empty(result.ResultPoints);
            // The only call on the message box is the warning about that zone.
            Assert.Single(messages.Invocations);
        }
    }
}
