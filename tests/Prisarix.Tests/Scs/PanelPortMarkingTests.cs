using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The SCS marking's binding of the work places' ports to the cabinet's panels (ScsLanPortAttacher, which the SCS
    /// marker runs for each cabinet): each patch panel's ports take the panel's slots in turn, and each port is marked
    /// with its slot's number in two digits (a port no slot is left for: "XX"), the cabinet's name and number, the
    /// panel's name, marking and number, and saved.
    /// </summary>
    public sealed class PanelPortMarkingTests
    {
        private readonly Mock<IAcadNet> _net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
        private readonly IContainer _container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object;

        [Fact]
        public void Each_port_of_a_panel_is_marked_with_its_slot_number_the_panel_and_the_cabinet()
        {
            var record = new DbScsSwitchUtpPanel { DbId = 5 };
            _net.Setup(n => n.DatabaseObjects.GetDataObject(typeof(DbScsSwitchUtpPanel), 5))
                .Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == record));
            var cabinet = new ScsShellDistr(_net.Object, _container) { Label = "ШР1", ShellIndex = 4, SerializationInProgress = true };
            var panel = new ScsSwitchUtpPanel(_net.Object, _container) { DbId = 5, PanelIndex = 2, DescriptionName = "Панель 24" };
            panel.PanelPorts = new[] { 9, 10 }.Select(n => new ScsPanelPort(_net.Object, panel) { Number = n }).ToList();
            var ports = Enumerable.Range(0, 3).Select(_ => new ScsPort(_net.Object)).ToList();
            panel.SlaveList.AddRange(ports.Select(p => new AcadObjectRef(panel) { RefObject = p }));
            cabinet.AddChild(panel);
            cabinet.SerializationInProgress = false;

            new ScsLanPortAttacher().AttachPorts(cabinet);

            Assert.Equal(new[] { "09", "10", "XX" }, ports.Select(p => p.MasterPort));
            Assert.All(ports, p => Assert.Equal(("ШР1", 4, "Панель 24", panel.PanelMarking, 2),
                (p.MasterShellName, p.MasterShellId, p.MasterPanelName, p.MasterPanelMarkName, p.MasterPanelId)));
        }
    }
}
