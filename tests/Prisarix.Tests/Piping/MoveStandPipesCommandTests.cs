/*
 * One test checks the command's identity, which selections the builder accepts, and what Invoke
 * does. The selection service returns the test's own list, so clearing that list lets the same
 * command be invoked a second time with nothing selected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.CadContexMenu.MoveStandPipes;
using Prisarix.Piping.Common.Module;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The context-menu command "move / align the stand pipes of a floor": its builder offers it for one selected floor
    /// contour only, and the command hands that contour's id to the stand pipe moving service.
    /// </summary>
    public sealed class MoveStandPipesCommandTests
    {
        [Fact]
        public void One_selected_floor_contour_is_offered_the_command_which_moves_the_stand_pipes_of_that_floor()
        {
            // The test later expects this exact id to reach MoveStandPipes.
            var floorId = new GlobalId(default, 7);
            var floor = new Mock<ITbFloorContour>();
            floor.SetupGet(f => f.AcId).Returns(floorId);
            var selected = new List<IAcadObject> { floor.Object };
            var open = new Mock<ICadOpenService>();
            // Every call returns the same list instance, so clearing it at the end empties the
            // selection the command reads.
            open.Setup(o => o.GetSelectedAcadObjects()).Returns(() => selected);
            var service = new Mock<IMoveStandPipesService>();
            var command = new MoveStandPipesCadCommand(service.Object, open.Object);
            var builder = new MoveStandPipesCommandBuilder(command);

            Assert.Equal(("CONTEXT_MENU_COMMANDS", "MOVE_STAND_PIPES", CadCommandTypeEnum.ContextMenu), (command.Group, command.Name, command.Type));
            Assert.True(builder.Support(new ReadOnlyCollection<IAcadObject>(selected)));
            // The same contour selected twice makes two objects, and the builder accepts only a
            // single one.
            Assert.False(builder.Support(new ReadOnlyCollection<IAcadObject>(new[] { floor.Object, floor.Object })));
            // A selection holding a node that is not a floor contour is rejected.
            Assert.False(builder.Support(new ReadOnlyCollection<IAcadObject>(new[] { Mock.Of<IAcadNode>() })));
            // The builder's single menu entry wraps the very command instance it was built with.
            Assert.Same(command, builder.GetContextMenuCommands(new ReadOnlyCollection<IAcadObject>(selected)).Single().Command);

            // Invoke reads the current selection and passes the contour's AcId on to the service.
            command.Invoke();
            service.Verify(s => s.MoveStandPipes(floorId), Times.Once);

            // With an empty selection, Invoke does not call the service, so the call count stays
            // at one.
            selected.Clear();
            command.Invoke();
            service.Verify(s => s.MoveStandPipes(It.IsAny<GlobalId>()), Times.Once);
        }
    }
}
