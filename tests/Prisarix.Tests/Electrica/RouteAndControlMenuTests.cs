using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.ObjectService;
using Prisarix.Electrica;
using Prisarix.Electrica.AddIn.CadContextMenu.RouteWire;
using Prisarix.Electrica.AddIn.CadContextMenu.ShowControlMaster;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The context-menu entries that open the group routing wizard (ROUTE_WIRE) and the control cable wizard
    /// (SHOW_CONTROL_MASTER) through the Electrica add-in's builders: routing is offered for one picked device that has
    /// feeders of its own or for a board, not for a device without feeders; the control wizard for one device with control
    /// ports. Each command hands the picked object's id to its wizard (the routing wizard's device, the control wizard's
    /// master) before the wizard opens.
    /// </summary>
    public sealed class RouteAndControlMenuTests
    {
        [Fact]
        public void Routing_is_offered_for_a_device_with_feeders_or_a_board_and_the_control_wizard_for_a_control_device()
        {
            var id = new GlobalId(new HandleId(9, 0), 1);
            var withFeeders = Mock.Of<ICaeSubFiderObjects>(d => d.Fiders == new List<ICaeFider> { Mock.Of<ICaeFider>() } && d.AcId == id);
            var withoutFeeders = Mock.Of<ICaeSubFiderObjects>(d => d.Fiders == new List<ICaeFider>());
            var board = Mock.Of<IShell>();
            var controlDevice = new Mock<IAcadNode>();
            controlDevice.As<IControlPortObject>();
            controlDevice.SetupGet(d => d.AcId).Returns(id);
            var open = new Mock<ICadOpenService>();
            var routing = new Mock<IGroupBuilderWizard>();
            routing.SetupProperty(w => w.SelectedDeviceId);
            var control = new Mock<IScsControlCableMaster>();
            var builders = new List<ICommandBuilder>
            {
                new RouteWireCommandBuilder(new RouteWireCadCommand(routing.Object, open.Object)),
                new ShowControlMasterCommandBuilder(new ShowControlMasterCadCommand(control.Object, open.Object)),
            };
            IList<MenuCommand> Offered(params IAcadObject[] picked)
            {
                var objects = new ReadOnlyCollection<IAcadObject>(picked);
                return builders.Where(b => b.Support(objects)).SelectMany(b => b.GetContextMenuCommands(objects)).ToList();
            }

            Assert.Equal(new[] { "ROUTE_WIRE" }, Offered(withFeeders).Select(c => c.Command.Name));
            Assert.Equal(new[] { "ROUTE_WIRE" }, Offered(board).Select(c => c.Command.Name));
            Assert.Empty(Offered(withoutFeeders));
            Assert.Empty(Offered(withFeeders, board));
            var controlItem = Assert.Single(Offered(controlDevice.Object));
            Assert.Equal("SHOW_CONTROL_MASTER", controlItem.Command.Name);

            open.Setup(o => o.GetSelectedAcadObjects()).Returns(new List<IAcadObject> { withFeeders });
            Offered(withFeeders).Single().Command.Invoke();
            Assert.Equal(id, routing.Object.SelectedDeviceId);
            routing.Verify(w => w.GroupBuildCommand(), Times.Once);
            open.Setup(o => o.GetSelectedAcadObjects()).Returns(new List<IAcadObject> { controlDevice.Object });
            controlItem.Command.Invoke();
            control.Verify(c => c.ShowControlCableMater(id), Times.Once);
        }
    }
}
