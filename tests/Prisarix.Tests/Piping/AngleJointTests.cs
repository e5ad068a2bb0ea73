using System.Linq;
using Moq;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.JointTools;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The automatic joints of pipe traces: where two pipes meet at an angle, the angle resolver makes an angle
    /// fitting's branches (the larger pipe first, the system of the first branch that has one) and a stored angle
    /// joint is reused, turned, only for the same pair of pipes at the same angle.
    /// </summary>
    public sealed class AngleJointTests
    {
        [Fact]
        public void Two_pipes_at_an_angle_make_an_angle_joint_larger_pipe_first_and_a_straight_run_or_three_pipes_do_not()
        {
            var small = Pipe(20, "PP 20");
            var large = Pipe(25, "PP 25");
            var systems = new Mock<IWaterSystemService>();
            systems.Setup(s => s.IsSystemId(4)).Returns(true);
            systems.Setup(s => s.GetSystem(4)).Returns(Mock.Of<IWsSystemBaseSettings>(w => w.ShortSystemName == "T1"));
            var heating = Mock.Of<IPipeJointsSystemItem>();
            var model = new Mock<IJointModel>();
            model.Setup(m => m.GetSystemItem("T1")).Returns(heating);
            model.Setup(m => m.GetSystemItem("-")).Returns(Mock.Of<IPipeJointsSystemItem>());
            var resolver = new JointBranchAngleResolver(systems.Object);
            var first = Branch(small, new Point3d(1, 0, 0), 0);
            var second = Branch(large, new Point3d(0, 1, 0), 4);

            var joint = Assert.IsType<AngleJointBranches>(resolver.TryResolve(new[] { first, second }, model.Object));

            Assert.Equal(new[] { second, first }, joint.Branches);
            Assert.Same(heating, joint.PipeJointsSystemItem);
            Assert.Equal(90, joint.GetAngleInDegrees());
            Assert.Equal("Ду 25-20: [PP 25] - [PP 20]", joint.PipesDescription);
            Assert.Null(resolver.TryResolve(new[] { first, Branch(large, new Point3d(-1, 0.001, 0), 4) }, model.Object));
            Assert.Null(resolver.TryResolve(new[] { first, second, Branch(small, new Point3d(0, 0, 1), 0) }, model.Object));
            Assert.Null(resolver.TryResolve(new[] { first, Branch(large, Point3d.Zero, 4) }, model.Object));

            // a branch 150 degrees away is a 30 degree turn
            var shallow = (AngleJointBranches)resolver.TryResolve(
                new[] { first, Branch(large, new Point3d(-0.866025, 0.5, 0), 0) }, model.Object);
            Assert.Equal(30, shallow.GetAngleInDegrees());
            Assert.NotSame(heating, shallow.PipeJointsSystemItem);

            // a stored joint fits the same two pipes in either order at the same angle, not other pipes or angles
            var swapped = (AngleJointBranches)resolver.TryResolve(
                new[] { Branch(large, new Point3d(0, 0, 1), 4), Branch(small, new Point3d(0, 1, 0), 0) }, model.Object);
            Assert.True(joint.TryGetRotationMatrix(swapped, out _));
            Assert.False(joint.TryGetRotationMatrix(shallow, out _));
            var other = (AngleJointBranches)resolver.TryResolve(
                new[] { Branch(Pipe(25, "Steel 25"), new Point3d(0, 0, 1), 4), Branch(small, new Point3d(0, 1, 0), 0) }, model.Object);
            Assert.False(joint.TryGetRotationMatrix(other, out _));
            Assert.True(joint.IsEqualByGroupedBranches(swapped));
            Assert.False(joint.IsEqualByGroupedBranches(other));
        }

        private static IDbPipe Pipe(double diameter, string name) =>
            Mock.Of<IDbPipe>(p => p.Diameter == diameter && p.ShortName == name);

        private static IPipeBranch Branch(IDbPipe pipe, Point3d direction, int systemId)
        {
            var branch = new Mock<IPipeBranch>();
            branch.SetupGet(b => b.Pipe).Returns(pipe);
            branch.SetupGet(b => b.Direction).Returns(direction);
            branch.SetupGet(b => b.Segment).Returns(Mock.Of<ISystemSegmentThread>(s => s.SystemId == systemId));
            return branch.Object;
        }
    }
}
