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
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The assistant's copy_element and move_element tools (Prisarix.ASU.Assistant), which the MCP relay and the chat offer under the
    /// contract's names (Prisarix.ASU.Bridge.Contract.Tools.ToolNames), called by name through the bridge's tool table (BridgeTools): a
    /// subsystem copied beside itself takes numbers of its own, a system is refused, and a moved subsystem is numbered
    /// under its new system. Every name the table serves is a contract name with a kind.
    /// </summary>
    public sealed class AssistantElementToolTests
    {
        [Fact]
        public void Copy_element_copies_a_branch_beside_itself_and_move_element_moves_it_into_another_system()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var first = model.Systems.AddElement(SystemElementKind.System, null);
            var second = model.Systems.AddElement(SystemElementKind.System, null);
            var subsystem = model.Systems.AddElement(SystemElementKind.FunctionalSubsystem, first);
            model.Cabinets.Add(subsystem);
            var context = new AssistantContext(model, Mock.Of<ICatalog>(), "Project 1");
            var tools = new BridgeTools(Mock.Of<IProjectCheckSettings>(), Mock.Of<ICadPlans>(),
                Mock.Of<IProjectCables>(), Mock.Of<ISpecificationExtras>(), IdleCad.Work).Handlers;
            Assert.All(tools.Keys, name => Assert.Contains(name, ToolNames.All));
            Assert.All(tools.Keys, name => ToolKinds.Of(name));

            var copied = tools[ToolNames.CopyElement](context, Args(new { element = model.Systems.FullNumber(subsystem), count = 2 }));
            var copies = copied.GetProperty("copies").EnumerateArray().Select(copy => copy.GetString()).ToList();
            Assert.Equal(2, copies.Distinct().Count());
            Assert.DoesNotContain(model.Systems.FullNumber(subsystem), copies);
            Assert.Equal(3, model.Systems.ChildrenOf(first).Length);
            Assert.Equal(3, model.Cabinets.All().Count());
            var system = Assert.Throws<ToolFailure>(() => tools[ToolNames.CopyElement](context, Args(new { element = model.Systems.FullNumber(first) })));
            Assert.Equal("invalid_argument", system.Code);

            tools[ToolNames.MoveElement](context, Args(new { into = model.Systems.FullNumber(second), element = model.Systems.FullNumber(subsystem) }));
            Assert.Equal(subsystem.DbId, Assert.Single(model.Systems.ChildrenOf(second)).DbId);
            Assert.Equal(2, model.Systems.ChildrenOf(first).Length);
            Assert.StartsWith(model.Systems.FullNumber(second), model.Systems.FullNumber(subsystem));
        }

        private static JsonElement Args(object args) => JsonSerializer.SerializeToElement(args);
    }
}
