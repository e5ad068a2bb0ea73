using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Platform;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating device nodes of the catalogue (the device node service): a placed radiator is exported as a node
    /// that keeps its catalogue items, its settings and its present stubs, under the next free letter; the same radiator
    /// exported again finds its node instead of adding one; and a node imported onto a radiator gives it the node's
    /// settings and stubs, the stubs the node lacks taken away.
    /// </summary>
    public sealed class DeviceNodeExportTests
    {
        private readonly Mock<IAcadNet> _net = new() { DefaultValue = DefaultValue.Mock };
        private readonly IContainer _container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object;
        private readonly List<DbHtDeviceNode> _nodes = new();

        public DeviceNodeExportTests()
        {
            // the catalogue's empty records, which it sets when it loads, and its radiator and pipe
            new DbRadiator().SetEmptyObject(new DbRadiator());
            new DbPipe().SetEmptyObject(new DbPipe());
            _net.Setup(n => n.DatabaseObjects.GetDataObject(It.IsAny<System.Type>(), It.IsAny<int>())).Returns((IDataObject)null);
            Record(new DbRadiator { DbId = 5, ShortName = "RX-500", RadiatorType = RadiatorType.Convector });
            Record(new DbPipe { DbId = 3, ShortName = "PP 20" });
        }

        [Fact]
        public void A_radiator_becomes_a_node_once_and_a_node_brings_its_stubs_and_settings_to_another_radiator()
        {
            var service = new HtDeviceNodeService(Mock.Of<Acad.Net.IAcadNetFactory>());
            service.Initialize();
            var table = Table();
            var radiator = Radiator(40, (ChokeIds.FirstLeft, true, 50), (ChokeIds.SecondLeft, true, 450), (ChokeIds.FirstBottom, false, 0));

            var node = service.ExportRadiator(radiator, true, table);

            Assert.Same(node, Assert.Single(_nodes));
            Assert.Equal(("A", "left"), (node.ProjectName, node.Category));
            Assert.Contains("RX-500", node.DbName);
            Assert.Equal((5, 3, 40.0), (node.DbRadiator?.DbId, node.DbPipe?.DbId, node.ChokeLength));
            Assert.Equal(new[] { (ChokeIds.FirstLeft, 50.0), (ChokeIds.SecondLeft, 450.0) },
                         node.GetChildren<DbChoke>().Select(c => (c.ChokeId, c.LengthFromBottom)));

            // the same radiator again: its node; another stub length: a node of its own, under the next letter
            Assert.Same(node, service.ExportRadiator(radiator, true, table));
            var longer = service.ExportRadiator(Radiator(60, (ChokeIds.FirstLeft, true, 50), (ChokeIds.SecondLeft, true, 450)), true, table);
            Assert.Equal(("B", 2), (longer.ProjectName, _nodes.Count));

            // a radiator with stubs on every side takes the node's: its bottom stub goes
            var other = Radiator(25, (ChokeIds.FirstLeft, true, 0), (ChokeIds.SecondLeft, true, 0), (ChokeIds.FirstBottom, true, 0));
            service.ImportRadiator(other, node);
            Assert.Equal(40, other.ChokeLength);
            Assert.Equal(new[] { (ChokeIds.FirstLeft, 50.0), (ChokeIds.SecondLeft, 450.0) },
                         other.GetChildren<Choke>().Where(c => c.IsPresent).Select(c => (c.ChokeId, c.LengthFromBottom)));
        }

        private void Record(IDbObject row) =>
            _net.Setup(n => n.DatabaseObjects.GetDataObject(row.GetType(), row.DbId)).Returns(Mock.Of<IDataObject>(o => o.Object == row));

        private IDataTypedSource Table()
        {
            var table = new Mock<IDataTypedSource>();
            table.SetupGet(t => t.DataObjects).Returns(() =>
            {
                var rows = _nodes.Select(n => Mock.Of<IDataObject>(o => o.Object == n)).ToList();
                var collection = new Mock<IDataObjectCollection>();
                collection.As<IEnumerable<IDataObject>>().Setup(c => c.GetEnumerator()).Returns(() => rows.GetEnumerator());
                return collection.Object;
            });
            table.Setup(t => t.AddNewDataObject()).Returns(() =>
            {
                var row = new Mock<IDataObject>();
                row.SetupGet(r => r.Object).Returns(new DbHtDeviceNode());
                row.Setup(r => r.SaveObject(It.IsAny<object>(), false)).Callback<object, bool>((o, _) => _nodes.Add((DbHtDeviceNode)o));
                return row.Object;
            });
            return table.Object;
        }

        private Radiator Radiator(double stubLength, params (ChokeIds Id, bool Present, double FromBottom)[] stubs)
        {
            var radiator = new Radiator(_net.Object, _container)
            {
                DbId = 5, PipeId = 3, ChokeLength = stubLength, RadiatorFillingConfigName = "left",
            };
            // a radiator has its eight stub places, two on each side; the given ones are present
            var kinds = new[] { ChokeType.Left, ChokeType.Right, ChokeType.Top, ChokeType.Bottom };
            for (var id = ChokeIds.FirstLeft; id <= ChokeIds.SecondBottom; id++)
            {
                var stub = stubs.FirstOrDefault(s => s.Id == id);
                radiator.AddChild(new Choke(_net.Object, kinds[((int)id - 1) / 2])
                {
                    ChokeId = id, IsPresent = stub.Present, LengthFromBottom = stub.FromBottom,
                });
            }

            radiator.AddChild(new Bypass(_net.Object, null, null, null, null));
            return radiator;
        }
    }
}
