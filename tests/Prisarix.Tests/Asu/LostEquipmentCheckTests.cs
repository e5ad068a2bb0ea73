using System.Linq;
using Moq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Checks;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project editor's check of equipment not found in the database (Prisarix.ASU.ProjectEditor), found through the check group that
    /// lists it (AsuChecks) and run by the fault finder over the project: a device whose catalog record is gone is a
    /// fault naming it; a device whose record is there, or that names no record, is not.
    /// </summary>
    public sealed class LostEquipmentCheckTests
    {
        [Fact]
        public void A_device_whose_catalog_record_is_gone_is_a_fault_and_one_with_its_record_or_none_is_not()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            Node(store, system, "TE1", 7, null);
            Node(store, system, "TE2", 8, Mock.Of<IDbObject>());
            Node(store, system, "TE3", 0, null);
            var check = AsuChecks.Groups.SelectMany(group => group.Checks).Single(c => c.Id == "LostEquipment");

            var faults = AsuChecks.Over(new CheckedProject(model, model.Cabinets.Layout(), null)).Find(check);

            var fault = Assert.Single(faults);
            Assert.Contains("TE1", fault.Message);
        }

        private static void Node(MemoryProjectStore store, DbAsuSystemElement element, string name, int catalogId, IDbObject record) =>
            store.Add<DbAsuNodeInstance>(node =>
            {
                node.Element = element;
                node.InstanceName = name;
                node.CatalogTable = "DbOpsDevice";
                node.CatalogId = catalogId;
                node.CatalogObject = record;
            });
    }
}
