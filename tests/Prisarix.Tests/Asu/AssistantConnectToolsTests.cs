/*
 * Builds a real in-memory project model with one system element holding four sensors, three with
 * an analog input and one with a discrete input, and a cabinet whose controller has two analog
 * ports. It then calls connect, get_signals and disconnect by name through the BridgeTools handler
 * table. The black box's Waiting count, read after each step, shows what was written: a preview
 * leaves it at 4, a real connect brings it to 2, and disconnecting one node raises it to 3. The
 * counts follow from the ports: two analog ports take two of the three analog signals, and the
 * discrete signal finds no port.
 */
using System.Linq;
using System.Text.Json;
using Moq;
using Prisarix.ASU.AiBridge;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The assistant's connect, get_signals and disconnect tools (Prisarix.ASU.Assistant) over the project's cabinet wiring
    /// (CabinetWiring), called by name through the bridge's tool table (BridgeTools): the waiting signals of an
    /// element's devices go onto the free ports of a cabinet's controller that take their kind, a preview writes
    /// nothing, a signal no port takes is named as not placed, the signals of a cabinet are those on its ports, and
    /// disconnected signals wait in the black box again.
    /// </summary>
    public sealed class AssistantConnectToolsTests
    {
        /// <summary>
        /// Both links have the same link type and differ only by id and name, yet the discrete
        /// signal still finds no place on the analog ports.
        /// </summary>
        private static readonly DbOpsLink Analog = new DbOpsLink { DbId = 3, DbName = "AI", LinkType = OpsLinkTypeEnum.KIP_INPUT };
        private static readonly DbOpsLink Discrete = new DbOpsLink { DbId = 4, DbName = "DI", LinkType = OpsLinkTypeEnum.KIP_INPUT };

        [Fact]
        public void An_elements_waiting_signals_go_onto_fitting_controller_ports_and_come_back_when_disconnected()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            foreach (var (name, link) in new[] { ("TE1", Analog), ("TE2", Analog), ("TE3", Analog), ("SW1", Discrete) })
            {
                // Each sensor's catalog object carries one kit item whose socket is the sensor's
                // link, and that socket gives its signal its kind.
                var sensor = new DbAsuSensor { DbId = 40 + store.Version, DbName = "Sensor" };
                sensor.Children.Add(new DbOpsTrainKitItem { TrainId = 1, Number = 1, DbSlotSocket = link });
                // Each node instance of the system yields one waiting signal, which is why four
                // are waiting before any tool runs.
                store.Add<DbAsuNodeInstance>(row => { row.Element = system; row.InstanceName = name; row.CatalogObject = sensor; });
            }
            var plc = new DbOpsController { DbId = 5, DbName = "PLC-100" };
            // The controller gets two analog ports, one on each of trains 1 and 2, and no discrete
            // port.
            plc.Children.Add(new DbOpsTrainKitItem { TrainId = 1, Number = 1, Count = 1, DbSlotSocket = Analog });
            plc.Children.Add(new DbOpsTrainKitItem { TrainId = 2, Number = 2, Count = 1, DbSlotSocket = Analog });
            var cabinet = model.Cabinets.Add(system);
            var controller = model.CabinetDevices.AddController(cabinet, plc);
            var context = new AssistantContext(model, Mock.Of<ICatalog>(), "Project 1");
            var tools = new BridgeTools(Mock.Of<IProjectCheckSettings>(), Mock.Of<ICadPlans>(),
                Mock.Of<IProjectCables>(), Mock.Of<ISpecificationExtras>(), IdleCad.Work).Handlers;
            JsonElement Run(string tool, object args) => tools[tool](context, JsonSerializer.SerializeToElement(args));
            // The controller's address and the element's full number are the values the tools take
            // as device and element.
            var device = CabinetDeviceAddresses.Of(controller);
            var element = model.Systems.FullNumber(system);
            int Waiting() => model.Cabinets.Layout().BlackBox.Waiting.Length;
            Assert.Equal(4, Waiting());

            // The preview reports that 2 would be placed, but Waiting stays at 4 because nothing
            // is written.
            var preview = Run(ToolNames.Connect, new { device, element, preview = true });
            Assert.Equal(2, preview.GetProperty("placed").GetInt32());
            Assert.Equal(4, Waiting());

            // Without preview, the same 2 signals are placed. Two analog ports for three analog
            // signals leave one analog signal and the discrete SW1 in notPlaced, and Waiting drops
            // from 4 to 2.
            var connected = Run(ToolNames.Connect, new { device, element });
            Assert.Equal(2, connected.GetProperty("placed").GetInt32());
            Assert.Equal(2, connected.GetProperty("signals").GetArrayLength());
            Assert.Equal(2, connected.GetProperty("notPlaced").GetArrayLength());
            Assert.Equal(2, Waiting());
            int Listed(object args) => Run(ToolNames.GetSignals, args).GetProperty("signals").GetArrayLength();
            // Listed by element, all 4 signals count, placed or not; listed by cabinet, only the 2
            // on its ports count; listed by node TE3, only its single signal counts.
            Assert.Equal((4, 2, 1), (Listed(new { element }), Listed(new { cabinet = cabinet.Position }), Listed(new { nodes = new[] { "TE3" } })));
            // With both analog ports taken, a further connect for TE3 fails with a ToolFailure
            // coded refused.
            var again = Assert.Throws<ToolFailure>(() => Run(ToolNames.Connect, new { device, nodes = new[] { "TE3" } }));
            Assert.Equal("refused", again.Code);

            // Disconnecting TE1 returns its 1 signal to the black box, so Waiting goes from 2 to
            // 3, which also shows that TE1 was among the signals placed.
            var returned = Run(ToolNames.Disconnect, new { nodes = new[] { "TE1" } });
            Assert.Equal(1, returned.GetProperty("returned").GetInt32());
            Assert.Equal(3, Waiting());
        }
    }
}
