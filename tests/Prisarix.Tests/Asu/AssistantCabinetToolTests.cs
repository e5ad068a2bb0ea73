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
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The assistant's add_cabinet tool (Prisarix.ASU.Assistant) called by name through the bridge's tool table (BridgeTools) on
    /// an open project: a cabinet goes into the element the hierarchical number names, under the position asked
    /// for; a taken position or an unknown number fails with the code the AI acts on and leaves no cabinet behind.
    /// </summary>
    public sealed class AssistantCabinetToolTests
    {
        [Fact]
        public void Add_cabinet_places_a_cabinet_by_element_number_and_refuses_a_taken_position_without_leaving_a_cabinet()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var context = new AssistantContext(model, Mock.Of<ICatalog>(), "Project 1");
            var addCabinet = new BridgeTools(Mock.Of<IProjectCheckSettings>(), Mock.Of<ICadPlans>(),
                Mock.Of<IProjectCables>(), Mock.Of<ISpecificationExtras>(), IdleCad.Work).Handlers["add_cabinet"];
            string number = model.Systems.FullNumber(system);

            var added = addCabinet(context, Args(new { element = number, position = "AK-1" }));
            Assert.Equal("AK-1", added.GetProperty("position").GetString());
            Assert.Equal(system.DbId, Assert.Single(model.Cabinets.All()).Element.DbId);

            var taken = Assert.Throws<ToolFailure>(() => addCabinet(context, Args(new { element = number, position = " ak-1 " })));
            Assert.Equal("refused", taken.Code);
            Assert.Contains("AK-1", taken.Hints);
            var unknown = Assert.Throws<ToolFailure>(() => addCabinet(context, Args(new { element = number + ".9" })));
            Assert.Equal("not_found", unknown.Code);
            Assert.Equal(new[] { "AK-1" }, model.Cabinets.All().Select(cabinet => cabinet.Position));
        }

        private static JsonElement Args(object args) => JsonSerializer.SerializeToElement(args);
    }
}
