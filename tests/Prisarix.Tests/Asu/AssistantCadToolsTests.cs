using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Moq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ASU.AddIn.CadCommand;
using Prisarix.ASU.AiBridge;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.RoomsAndFloors.IfcRoomImport.Interfaces;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The tools whose work the CAD does after the call (Prisarix.ASU.AiBridge's draw_scheme and update_model), called by name through
    /// the bridge's tool table: every tool the contract names (Prisarix.ASU.Bridge.Contract.Tools.ToolNames) is served. A scheme is asked of the
    /// add-in's project documents (AsuProjectDocuments), which leave the picked nodes and type the scheme's command once the command
    /// line is idle; update_model starts the cables' recalculation. A scheme of an empty project, an unknown kind, or
    /// nodes for a scheme other than the automation scheme is refused.
    /// </summary>
    public sealed class AssistantCadToolsTests
    {
        [Fact]
        public void Every_contract_tool_is_served_and_schemes_and_the_model_update_are_handed_to_the_cad()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var typed = new List<string>();
            var commands = new Mock<IAcadCmdService>();
            commands.Setup(c => c.SendStringToExecute(It.IsAny<string>())).Callback<string>(typed.Add);
            var requests = new DocumentRequests();
            var commandLine = new Mock<ICommandLine>();
            var cables = new Mock<IProjectCables>();
            var work = new CadWork(cables.Object, new AsuProjectDocuments(commands.Object, Mock.Of<IIfcBuildingImporter>(), requests),
                commandLine.Object);
            var tools = new BridgeTools(Mock.Of<IProjectCheckSettings>(), Mock.Of<ICadPlans>(), cables.Object,
                Mock.Of<ISpecificationExtras>(), work).Handlers;
            var context = new AssistantContext(model, Mock.Of<ICatalog>(), "Project 1");
            JsonElement Run(string tool, object args) => tools[tool](context, JsonSerializer.SerializeToElement(args));
            ToolFailure Refused(object args) => Assert.Throws<ToolFailure>(() => Run(ToolNames.DrawScheme, args));
            Assert.Equal(ToolNames.All.OrderBy(name => name), tools.Keys.OrderBy(name => name));

            Assert.Equal("refused", Refused(new { kind = "division" }).Code);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var node = store.Add<DbAsuNodeInstance>(row => { row.Element = system; row.InstanceName = "TE1"; });
            store.Add<DbAsuNodeInstance>(row => { row.Element = system; row.InstanceName = "TE2"; });
            var unknown = Refused(new { kind = "pump" });
            Assert.Equal(("invalid_argument", SchemeKinds.All), (unknown.Code, unknown.Hints));
            Assert.Equal("invalid_argument", Refused(new { kind = "division", nodes = new[] { "TE1" } }).Code);
            Assert.Empty(typed);

            Run(ToolNames.DrawScheme, new { kind = " Automation ", nodes = new[] { "TE1", "te1" } });
            Run(ToolNames.DrawScheme, new { kind = "structural" });
            Assert.Equal(new[] { "ASU_PICKED_AUTOMATION_SCHEME\n", "ASU_STRUCTURAL_SCHEME\n" }, typed);
            Assert.Equal(new[] { node.DbId }, requests.TakeAutomationScheme());
            commandLine.Verify(c => c.EnsureIdle(), Times.Exactly(2));

            Run(ToolNames.UpdateModel, new { });
            cables.Verify(c => c.Recalculate(), Times.Once);
            commandLine.Verify(c => c.EnsureIdle(), Times.Exactly(3));
        }
    }
}
