/*
 * Builds one system holding sixty nodes and a functional subsystem under it holding forty-one,
 * then calls the get_project handler twice over the same context and store. The call without
 * arguments sees 101 nodes in all, which passes the limit. The call naming the subsystem by its
 * full number stays under it.
 */
using System.Linq;
using System.Text.Json;
using Moq;
using Prisarix.ASU.AiBridge;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The assistant's get_project tool (Prisarix.ASU.Assistant) called by name through the bridge's tool table (BridgeTools): the
    /// project's element tree with its cabinets and nodes; past a hundred nodes a read gives each element's node count
    /// and a hint instead of the nodes, and a read of one element by its number lists that element's nodes.
    /// </summary>
    public sealed class AssistantProjectToolTests
    {
        [Fact]
        public void Get_project_lists_nodes_up_to_a_hundred_and_past_that_counts_them_and_points_to_a_read_by_element()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var subsystem = model.Systems.AddElement(SystemElementKind.FunctionalSubsystem, system);
            var cabinet = model.Cabinets.Add(subsystem);
            // 101 is the smallest count past a hundred; i up to 60 goes to the system and 61 to
            // 101 to the subsystem, giving 60 and 41.
            for (int i = 1; i <= 101; i++)
            {
                // Declared in the loop body, so each lambda captures a name of its own.
                string name = "TE" + i;
                store.Add<DbAsuNodeInstance>(node =>
                {
                    node.Element = i <= 60 ? system : subsystem;
                    node.InstanceName = name;
                });
            }
            var context = new AssistantContext(model, Mock.Of<ICatalog>(), "Project 1");
            var getProject = new BridgeTools(Mock.Of<IProjectCheckSettings>(), Mock.Of<ICadPlans>(),
                Mock.Of<IProjectCables>(), Mock.Of<ISpecificationExtras>(), IdleCad.Work).Handlers["get_project"];

            var whole = getProject(context, JsonSerializer.SerializeToElement(new { }));
            var root = Assert.Single(whole.GetProperty("elements").EnumerateArray().ToList());
            // Past the limit the nodes array is empty, while nodeCount still gives each element's
            // own count.
            Assert.Empty(root.GetProperty("nodes").EnumerateArray());
            Assert.Equal(60, root.GetProperty("nodeCount").GetInt32());
            Assert.Equal(41, root.GetProperty("children")[0].GetProperty("nodeCount").GetInt32());
            Assert.Contains("element", whole.GetProperty("more").GetString());

            // One element's 41 nodes stay under the limit, so they are listed.
            var part = getProject(context, JsonSerializer.SerializeToElement(new { element = model.Systems.FullNumber(subsystem) }));
            var element = Assert.Single(part.GetProperty("elements").EnumerateArray().ToList());
            Assert.Equal(41, element.GetProperty("nodes").GetArrayLength());
            // TE61 is the first node added to the subsystem.
            Assert.Equal("TE61", element.GetProperty("nodes")[0].GetProperty("name").GetString());
            Assert.Equal(cabinet.Position, element.GetProperty("cabinets")[0].GetProperty("position").GetString());
            // GetProperty throws on an absent property, so "more" must be present and hold null.
            Assert.Equal(JsonValueKind.Null, part.GetProperty("more").ValueKind);
        }
    }
}
