/*
 * One test drives RotateXCadCommand and RotateYCadCommand over a selection that holds one trace
 * node and one plain object. It checks the angle and axis of every Rotate call the trace receives.
 * The angle comes from GetRotationAngle's out parameter. Moq fixes that out value when Setup runs,
 * so the test sets it up again after changing angle.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.Piping.Common.CadContexMenu.RotateCommands;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The piping context-menu commands "rotate about the X / Y axis": their builders offer them for a selection of
    /// traces only, and the command turns the selected traces by the angle the user gives, about its own axis.
    /// </summary>
    public sealed class RotateTraceCommandsTests
    {
        [Fact]
        public void The_selected_traces_turn_about_the_commands_axis_by_the_given_angle_and_not_for_a_zero_angle()
        {
            var trace = Node(WiseObjectType.Trace);
            // A plain object, not a node, that sits in the same selection; only the trace is
            // expected to turn.
            var other = new Mock<IAcadObject>();
            var open = new Mock<ICadOpenService>();
            open.Setup(o => o.GetSelectedAcadObjects()).Returns(new[] { trace.Object, other.Object });
            var hight = new Mock<IAcadHightManager>();
            double angle = 0.5;
            // Moq captures the value 0.5 here; later changes to angle have no effect until Setup
            // is called again.
            hight.Setup(h => h.GetRotationAngle(out angle));
            var rotateX = new RotateXCadCommand(open.Object, hight.Object);
            var rotateY = new RotateYCadCommand(open.Object, hight.Object);

            Assert.Equal(("CONTEXT_MENU_COMMANDS", "ROTATE_X"), (rotateX.Group, rotateX.Name));
            var builder = new RotateXCommandBuilder(rotateX);
            // A selection made only of traces is supported.
            Assert.True(builder.Support(Selection(trace.Object)));
            // Adding a component, or selecting only a plain object, makes the builder reject the
            // selection.
            Assert.False(builder.Support(Selection(trace.Object, Node(WiseObjectType.Component).Object)));
            Assert.False(builder.Support(Selection(other.Object)));
            Assert.Same(rotateX, builder.GetContextMenuCommands(Selection(trace.Object)).Single().Command);

            // Each command rotates the trace once by 0.5: X about (1,0,0) and Y about (0,1,0).
            rotateX.Invoke();
            rotateY.Invoke();
            trace.Verify(t => t.Rotate(0.5, new Point3d(1, 0, 0)), Times.Once);
            trace.Verify(t => t.Rotate(0.5, new Point3d(0, 1, 0)), Times.Once);

            // With a zero angle, X does not rotate anything, so the total number of Rotate calls
            // stays at two.
            angle = 0;
            hight.Setup(h => h.GetRotationAngle(out angle));
            rotateX.Invoke();
            trace.Verify(t => t.Rotate(It.IsAny<double>(), It.IsAny<Point3d>()), Times.Exactly(2));
        }

        private static Mock<IAcadNode> Node(WiseObjectType type)
        {
            var node = new Mock<IAcadNode>();
            node.SetupGet(n => n.WiseObjectType).Returns(type);
            return node;
        }

        private static ReadOnlyCollection<IAcadObject> Selection(params IAcadObject[] objects) => new(objects);
    }
}
