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
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The assistant's link_devices, get_links and unlink_devices tools (Prisarix.ASU.Assistant) over the project's device network
    /// (ProjectDeviceLinks), called by name through the bridge's tool table (BridgeTools): controllers of
    /// two cabinets are linked through interfaces of one kind, the link shows at both ends and starts a cable line
    /// between the cabinets; a controller with no free interface of a fitting kind is refused, a device does not link
    /// with itself, and an unlinked pair shows no link until it is linked again.
    /// </summary>
    public sealed class AssistantLinkToolsTests
    {
        [Fact]
        public void Two_controllers_are_linked_through_fitting_interfaces_once_and_unlinked()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var rs485 = new DbOpsLink { DbId = 8, DbName = "RS-485", LinkType = OpsLinkTypeEnum.SignalInterface };
            var plc = Controller(5, rs485, new DbOpsLink { DbId = 3, DbName = "AI", LinkType = OpsLinkTypeEnum.KIP_INPUT });
            var other = Controller(6, new DbOpsLink { DbId = 9, DbName = "CAN", LinkType = OpsLinkTypeEnum.Interface },
                new DbOpsLink { DbId = 4, DbName = "DI", LinkType = OpsLinkTypeEnum.Input });
            var cabinet = model.Cabinets.Add(system);
            var first = CabinetDeviceAddresses.Of(model.CabinetDevices.AddController(cabinet, plc));
            var second = CabinetDeviceAddresses.Of(model.CabinetDevices.AddController(model.Cabinets.Add(system), plc));
            var third = CabinetDeviceAddresses.Of(model.CabinetDevices.AddController(cabinet, other));
            var context = new AssistantContext(model, Mock.Of<ICatalog>(), "Project 1");
            var tools = new BridgeTools(Mock.Of<IProjectCheckSettings>(), Mock.Of<ICadPlans>(),
                Mock.Of<IProjectCables>(), Mock.Of<ISpecificationExtras>(), IdleCad.Work).Handlers;
            JsonElement Run(string tool, object args) => tools[tool](context, JsonSerializer.SerializeToElement(args));
            string Refused(object args) => Assert.Throws<ToolFailure>(() => Run(ToolNames.LinkDevices, args)).Code;
            string[] LinksOf(string address) => Run(ToolNames.GetLinks, new { }).GetProperty("devices").EnumerateArray()
                .Single(device => device.GetProperty("address").GetString() == address).GetProperty("slots").EnumerateArray()
                .SelectMany(slot => slot.GetProperty("links").EnumerateArray()).Select(link => link.GetString()).ToArray();

            var linked = Run(ToolNames.LinkDevices, new { device = first, to = second });
            Assert.Equal(first, linked.GetProperty("device").GetString());
            Assert.Equal(second, linked.GetProperty("to").GetString());
            Assert.False(string.IsNullOrEmpty(linked.GetProperty("line").GetString()));
            Assert.Contains(second, Assert.Single(LinksOf(first)));
            Assert.Contains(first, Assert.Single(LinksOf(second)));

            Assert.Equal("refused", Refused(new { device = first, to = third }));
            Assert.Equal("invalid_argument", Refused(new { device = first, to = first }));
            Assert.Empty(LinksOf(third));

            var unlinked = Run(ToolNames.UnlinkDevices, new { device = second }).GetProperty("unlinked");
            Assert.Equal(1, unlinked.GetArrayLength());
            Assert.Empty(LinksOf(first));
            Run(ToolNames.LinkDevices, new { device = second, to = first });
            Assert.Contains(second, Assert.Single(LinksOf(first)));
        }

        // A controller of the catalog with an interface connector and a signal port.
        private static DbOpsController Controller(int id, DbOpsLink connector, DbOpsLink port)
        {
            var controller = new DbOpsController { DbId = id, DbName = "PLC-" + id };
            controller.Children.Add(new DbOpsTrainKitItem { TrainId = 1, Number = 1, DbSlotSocket = connector });
            controller.Children.Add(new DbOpsTrainKitItem { TrainId = 2, Number = 2, DbSlotSocket = port });
            return controller;
        }
    }
}
