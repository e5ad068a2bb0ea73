using System.Collections.Immutable;
using Moq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// What the editor sets on a cable line from a device's port (ProjectCables): the cable, a marking of its
    /// own and its place in the specification are kept in one row of the port's line, made when the first choice is
    /// made and removed when none is left; a line whose device is not in the project takes none.
    /// </summary>
    public sealed class CableLinesTests
    {
        [Fact]
        public void A_ports_line_keeps_its_choices_in_one_row_that_goes_when_none_is_left()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var node = store.Add<DbAsuNodeInstance>(row => row.Element = system);
            var line = new CableLineKey(node.Key(), 1, 5);
            var cable = Mock.Of<IDbObject>();

            Assert.True(model.Cables.SetMarking(line, "  "));
            Assert.Empty(store.Rows<DbAsuCableLine>());
            Assert.True(model.Cables.SetMarking(line, " W-1 "));
            Assert.True(model.Cables.SetInSpecification(line, false));
            Assert.True(model.Cables.SetCable(ImmutableArray.Create(line, line), cable));
            var row = Assert.Single(store.Rows<DbAsuCableLine>());
            Assert.Equal("W-1", row.Marking);
            Assert.True(row.ExcludedFromSpecification);
            Assert.Same(cable, row.CatalogObject);
            Assert.Equal((node.DbId, 1, 5), (row.Node.DbId, row.UnitId, row.PortId));

            Assert.True(model.Cables.SetCable(ImmutableArray.Create(line), null));
            Assert.True(model.Cables.SetMarking(line, null));
            Assert.Single(store.Rows<DbAsuCableLine>());
            Assert.True(model.Cables.SetInSpecification(line, true));
            Assert.Empty(store.Rows<DbAsuCableLine>());

            var gone = new CableLineKey(new ProjectRowKey(typeof(DbAsuNodeInstance), node.DbId + 100), 1, 5);
            Assert.False(model.Cables.SetMarking(gone, "W-2"));
            Assert.Empty(store.Rows<DbAsuCableLine>());
        }
    }
}
