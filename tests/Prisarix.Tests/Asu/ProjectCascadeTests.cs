using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The links between the project's tables (AsuTables schema) that a removal follows: rows that go with a
    /// removed row go too, down the element tree, and a node standing in a removed cabinet stays, in no cabinet.
    /// </summary>
    public sealed class ProjectCascadeTests
    {
        [Fact]
        public void A_removed_cabinet_leaves_its_nodes_in_no_cabinet_and_a_removed_system_takes_its_subsystems_cabinets_and_nodes()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var subsystem = model.Systems.AddElement(SystemElementKind.FunctionalSubsystem, system);
            var cabinet = model.Cabinets.Add(subsystem);
            store.Add<DbAsuNodeInstance>(row =>
            {
                row.Element = system;
                row.Cabinet = cabinet;
                row.InstanceName = "TE1";
            });

            Assert.True(model.Cabinets.Delete(cabinet));
            Assert.Empty(store.Rows<DbAsuCabinet>());
            Assert.Null(Assert.Single(store.Rows<DbAsuNodeInstance>()).Cabinet);

            model.Cabinets.Add(subsystem);
            Assert.True(model.Systems.Delete(system));
            Assert.Empty(store.Rows<DbAsuSystemElement>());
            Assert.Empty(store.Rows<DbAsuCabinet>());
            Assert.Empty(store.Rows<DbAsuNodeInstance>());
        }
    }
}
