using System.Collections.Immutable;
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
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The assistant's location tools (Prisarix.ASU.Assistant's add_level, add_room, place, unplace, copy_level and delete of a level),
    /// called by name through the bridge's tool table (BridgeTools): a level gets a new sheet of its name bound as
    /// its plan, rooms drawn as rectangles on that plan line up beside each other, a system's waiting devices are
    /// placed in a room, and once placed they wait no more until they are unplaced; a copied level stands on the next
    /// elevation with the rooms of its source, and goes with them when deleted. A taken level name or room number, or a
    /// device already standing, is refused with the code the AI acts on.
    /// </summary>
    public sealed class AssistantLocationToolsTests
    {
        [Fact]
        public void A_level_with_its_plan_takes_rooms_side_by_side_and_a_systems_devices_are_placed_in_a_room_and_unplaced()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var device = new DbAsuSensor { DbId = 40, DbName = "Sensor" };
            device.Children.Add(new DbOpsTrainKitItem { TrainId = 1, Number = 1, DbSlotSocket = new DbOpsLink { DbId = 3, DbName = "AI" } });
            store.Add<DbAsuNodeInstance>(row => { row.Element = system; row.InstanceName = "TE1"; row.CatalogObject = device; });
            var sheets = ImmutableArray<PlanSheet>.Empty;
            var plans = new Mock<ICadPlans>();
            plans.Setup(p => p.Sheets()).Returns(() => sheets);
            plans.Setup(p => p.SignsOf(It.IsAny<int>())).Returns(ImmutableArray.Create("Sensor sign"));
            plans.Setup(p => p.IsSheetNameTaken(It.IsAny<string>())).Returns<string>(name => sheets.Any(sheet => sheet.Name == name));
            plans.Setup(p => p.CreateSheet(It.IsAny<string>())).Returns<string>(name =>
            {
                sheets = sheets.Add(new PlanSheet(5 + sheets.Length, name));
                return sheets.Last().PaperId;
            });
            var context = new AssistantContext(model, Mock.Of<ICatalog>(), "Project 1");
            var tools = new BridgeTools(Mock.Of<IProjectCheckSettings>(), plans.Object,
                Mock.Of<IProjectCables>(), Mock.Of<ISpecificationExtras>(), IdleCad.Work).Handlers;
            JsonElement Run(string tool, object args) => tools[tool](context, JsonSerializer.SerializeToElement(args));
            string Refused(string tool, object args) => Assert.Throws<ToolFailure>(() => Run(tool, args)).Code;

            var level = Run(ToolNames.AddLevel, new { name = "L01" });
            Assert.Equal("L01", level.GetProperty("plan").GetString());
            Assert.Equal(5, Assert.Single(model.Spatial.Plans.All).PaperId);
            Assert.Equal("refused", Refused(ToolNames.AddLevel, new { name = "l01", withPlan = false }));
            Assert.Single(model.Spatial.Levels.In(null));

            Run(ToolNames.AddRoom, new { plan = "L01", number = "101", width = 4000, depth = 3000 });
            var second = Run(ToolNames.AddRoom, new { plan = "L01", number = "102", width = 2000, depth = 3000 }).GetProperty("room").GetProperty("frame");
            Assert.Equal((4000.0, 0.0, 2000.0), (second.GetProperty("x").GetDouble(), second.GetProperty("y").GetDouble(), second.GetProperty("width").GetDouble()));
            Assert.Equal("refused", Refused(ToolNames.AddRoom, new { plan = "L01", number = "101", width = 1000, depth = 1000 }));
            Assert.Equal("invalid_argument", Refused(ToolNames.AddRoom, new { plan = "L01", width = 1000 }));

            var number = model.Systems.FullNumber(system);
            var placed = Run(ToolNames.Place, new { plan = "L01", room = "101", element = number });
            Assert.Equal("101", placed.GetProperty("room").GetString());
            var label = Assert.Single(placed.GetProperty("placed").EnumerateArray()).GetString();
            Assert.Empty(model.Spatial.Places.Unplaced);
            Assert.Equal("refused", Refused(ToolNames.Place, new { plan = "L01", room = "102", element = number }));

            var unplaced = Run(ToolNames.Unplace, new { element = number }).GetProperty("unplaced");
            Assert.Equal(label, Assert.Single(unplaced.EnumerateArray()).GetString());
            Assert.Single(model.Spatial.Places.Unplaced);

            var copied = Run(ToolNames.CopyLevel, new { level = "L01", name = "L02" });
            Assert.Equal((3000.0, 3000.0, 2), (copied.GetProperty("elevation").GetDouble(), copied.GetProperty("height").GetDouble(),
                copied.GetProperty("rooms").GetInt32()));
            Assert.Equal("refused", Refused(ToolNames.CopyLevel, new { level = "L01", name = " l02" }));
            Assert.Contains("2 rooms", Run(ToolNames.Delete, new { level = "L02" }).GetProperty("deleted").GetString());
            Assert.Equal("L01", Assert.Single(model.Spatial.Levels.In(null)).Name);
        }
    }
}
