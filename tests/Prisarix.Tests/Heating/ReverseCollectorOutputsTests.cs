/*
 * Tests the collector output swap from menu offer to execution. A mocked open service supplies a
 * selection of three collectors and one plain node, the command takes that service, and the
 * builder takes the command. The builder's Support is checked on three selections, then the
 * command runs twice, so both the offer and the toggling are covered.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.ObjectService;
using Prisarix.Heating.Nets;
using Prisarix.Heating.Nets.CadContextMenu.ReverseCollectorOutputs;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating context-menu command "swap the collector's outputs": offered only when every selected object is
    /// a collector, it turns each selected collector's outputs to the other side, saves it and redraws it.
    /// </summary>
    public sealed class ReverseCollectorOutputsTests
    {
        [Fact]
        public void Selected_collectors_turn_their_outputs_to_the_other_side_and_are_saved_and_redrawn()
        {
            var left = Collector(Orientation.LEFT);
            var right = Collector(Orientation.RIGHT);
            var up = Collector(Orientation.Up);
            // A plain node in the selection: Invoke has to pass over it, and it makes Support
            // false when it is selected beside a collector.
            var other = Mock.Of<IAcadNode>();
            var open = new Mock<ICadOpenService>();
            open.Setup(o => o.GetSelectedAcadObjects()).Returns(new IAcadObject[] { left.Object, other, right.Object, up.Object });
            // Invoke takes no selection, so the collectors it changes come from the service's list
            // above, not from the lists given to Support.
            var command = new ReverseCollectorOutputsCadCommand(open.Object);
            var builder = new ReverseCollectorOutputsCommandBuilder(command);

            Assert.True(builder.Support(new ReadOnlyCollection<IAcadObject>(new IAcadObject[] { left.Object, right.Object })));
            Assert.False(builder.Support(new ReadOnlyCollection<IAcadObject>(new IAcadObject[] { left.Object, other })));
            // An empty selection is refused rather than counting as a selection of collectors
            // only.
            Assert.False(builder.Support(new ReadOnlyCollection<IAcadObject>(new IAcadObject[0])));
            // The builder offers exactly one menu entry, and that entry holds the same command
            // instance the builder was built with.
            Assert.Same(command, builder.GetContextMenuCommands(new ReadOnlyCollection<IAcadObject>(new IAcadObject[] { left.Object })).Single().Command);

            command.Invoke();

            // Read as the enum's ints: left and right have swapped sides and Up is left as it was.
            Assert.Equal(new[] { 1, 0, 2 }, new[] { left, right, up }.Select(c => (int)c.Object.OutputOrientation));
            left.Verify(c => c.Save(), Times.Once);
            left.Verify(c => c.UpdateView(false), Times.Once);
            // A second Invoke turns left back, so each call toggles the side rather than setting a
            // fixed one.
            command.Invoke();
            Assert.Equal(Orientation.LEFT, left.Object.OutputOrientation);
        }

        private static Mock<ICollector> Collector(Orientation outputs)
        {
            var collector = new Mock<ICollector>();
            // SetupProperty gives OutputOrientation a settable value seeded with the start side,
            // so the assertions read what the command wrote.
            collector.SetupProperty(c => c.OutputOrientation, outputs);
            return collector;
        }
    }
}
