using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.SCS.Db.Enums;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The automatic connection of the work places' ports to a cabinet's patch panels (SCS_AUTO_SORT_WP: the cabinet
    /// filler hands each panel variant's panels and ports to ScsAutoConnectPanelsService): the ports in rooms come
    /// first, then the others in their order; each takes the next free slot in use of the first panel that has one,
    /// and is saved there; the ports no slot is left for go to the last panel as reserve (slot -1, not saved).
    /// </summary>
    public sealed class PanelPortDistributionTests
    {
        private readonly Mock<IAcadNet> _net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
        private readonly IContainer _container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object;

        public PanelPortDistributionTests()
        {
            var record = new DbScsSwitchUtpPanel { DbId = 5 };
            _net.Setup(n => n.DatabaseObjects.GetDataObject(typeof(DbScsSwitchUtpPanel), 5))
                .Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == record));
        }

        [Fact]
        public void Ports_fill_the_free_slots_in_use_panel_by_panel_and_the_rest_wait_on_the_last_panel()
        {
            var first = Panel(true, false, true);
            var second = Panel(true);
            var ports = new[] { Port(null), Port(new RoomContour(_net.Object)), Port(null), Port(null), Port(null) };

            new ScsAutoConnectPanelsService().AutoConnect(new List<ScsSwitchPanel> { first, second }, ports.Select(p => p.Object));

            // the port in a room takes the first slot; the second slot of the first panel is not in use
            Assert.Equal(new[] { 2, 0, 0, -1, -1 }, ports.Select(p => p.Object.PanelPortIndex));
            Assert.All(ports.Take(3), p => p.Verify(x => x.SaveMe(), Times.Once));
            Assert.All(ports.Skip(3), p => p.Verify(x => x.SaveMe(), Times.Never));
        }

        [Fact]
        public void A_kit_panel_with_two_ports_pinned_to_one_slot_keeps_the_earlier_one_as_reserve()
        {
            var panel = (ScsSwitchUtpPanel)Panel(true, true);
            panel.PanelType = PatchPanelType.Separate;
            var ports = new[] { new ScsPort(_net.Object) { PanelPortIndex = 0 }, new ScsPort(_net.Object) { PanelPortIndex = 0 } };
            panel.SlaveList.AddRange(ports.Select(p => new AcadObjectRef(panel) { RefObject = p }));
            ScsPanelOverPort reserve = null;
            panel.OnAppendPort += (_, e) => reserve = (ScsPanelOverPort)e.Object;

            panel.FillPanelPorts();

            // the later port takes the slot, the earlier one waits in the panel's reserve
            Assert.Same(ports[1], panel.PanelPorts[0].AttachedPort);
            Assert.Equal(new[] { ports[0] }, reserve?.Ports);
        }

        // A patch panel with its slots (whether each is in use).
        private ScsSwitchPanel Panel(params bool[] slots)
        {
            var panel = new ScsSwitchUtpPanel(_net.Object, _container) { DbId = 5 };
            panel.PanelPorts = slots.Select(use => new ScsPanelPort(_net.Object, panel) { IsUsePort = use }).ToList();
            return panel;
        }

        private static Mock<IScsPort> Port(RoomContour room)
        {
            var port = new Mock<IScsPort>();
            port.SetupProperty(p => p.PanelPortIndex, -2);
            port.SetupGet(p => p.PortRoom).Returns(room);
            port.As<IAcadMasterSlaveObject>();
            return port;
        }
    }
}
