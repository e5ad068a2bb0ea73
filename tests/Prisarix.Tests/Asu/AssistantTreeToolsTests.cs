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
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The assistant's add_element, rename and delete tools (Prisarix.ASU.Assistant) on the element tree, called by name through the
    /// bridge's tool table (BridgeTools): an element goes under the parent its number names with the title and
    /// code asked for; a kind that may not stand there, a blank title or a code a sibling holds is refused with the
    /// code and hints the AI acts on, and leaves the tree as it was; a rename refused for its code keeps the title;
    /// a delete takes the element's cabinets along.
    /// </summary>
    public sealed class AssistantTreeToolsTests
    {
        [Fact]
        public void Elements_are_added_renamed_and_deleted_by_number_and_a_refused_call_changes_nothing()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var context = new AssistantContext(model, Mock.Of<ICatalog>(), "Project 1");
            var tools = new BridgeTools(Mock.Of<IProjectCheckSettings>(), Mock.Of<ICadPlans>(),
                Mock.Of<IProjectCables>(), Mock.Of<ISpecificationExtras>(), IdleCad.Work).Handlers;
            JsonElement Run(string tool, object args) => tools[tool](context, JsonSerializer.SerializeToElement(args));
            string Call(string tool, object args) => Run(tool, args).GetProperty("number").GetString();
            ToolFailure Refused(string tool, object args) => Assert.Throws<ToolFailure>(() => tools[tool](context, JsonSerializer.SerializeToElement(args)));

            var system = Call(ToolNames.AddElement, new { kind = "System", title = "Heating", code = "HS" });
            var block = Call(ToolNames.AddElement, new { kind = "territorial", parent = system, title = "Boiler room", code = "B1" });
            Call(ToolNames.AddElement, new { kind = "territorial", parent = system, title = "Attic", code = "B2" });
            Assert.Equal("HS", system);
            var first = model.Systems.ChildrenOf(model.Systems.Roots[0])[0];
            Assert.Equal(("HS.B1", "Boiler room"), (block, first.Title));

            var misplaced = Refused(ToolNames.AddElement, new { kind = "system", parent = block, title = "X" });
            Assert.Equal("invalid_argument", misplaced.Code);
            Assert.DoesNotContain("system", misplaced.Hints);
            Assert.Equal(new[] { "territorial", "functional" }, misplaced.Hints);
            Assert.Equal(new[] { "system", "territorial", "functional" }, Refused(ToolNames.AddElement, new { kind = "block", title = "X" }).Hints);
            Assert.Equal("invalid_argument", Refused(ToolNames.AddElement, new { kind = "functional", parent = system, title = " " }).Code);
            var taken = Refused(ToolNames.AddElement, new { kind = "functional", parent = system, title = "Pumps", code = " b1 " });
            Assert.Equal("refused", taken.Code);
            Assert.Contains("B2", taken.Hints);
            Assert.Equal(2, model.Systems.ChildrenOf(model.Systems.Roots[0]).Length);

            Assert.Equal("refused", Refused(ToolNames.Rename, new { element = block, code = "B2", title = "Boilers" }).Code);
            Assert.Equal("Boiler room", first.Title);
            Assert.Equal("invalid_argument", Refused(ToolNames.Rename, new { element = block, name = "B3" }).Code);
            var renamed = Run(ToolNames.Rename, new { element = block, code = "B3", title = "Boilers" }).GetProperty("address").GetString();
            Assert.Equal(model.Systems.FullNumber(first), renamed);
            Assert.Equal("Boilers", first.Title);

            model.Cabinets.Add(first);
            Assert.Equal("invalid_argument", Refused(ToolNames.Delete, new { element = renamed, room = "101" }).Code);
            Assert.Contains(renamed, Run(ToolNames.Delete, new { element = renamed }).GetProperty("deleted").GetString());
            Assert.Single(model.Systems.ChildrenOf(model.Systems.Roots[0]));
            Assert.Empty(model.Cabinets.All());
            Assert.Equal("not_found", Refused(ToolNames.Delete, new { element = renamed }).Code);
        }
    }
}
