using System;
using System.Linq;
using Prisarix.ASU.AddIn.Reports.EmbeddedParts;
using Prisarix.ASU.AddIn.Reports.Specification;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The equipment the ASU specification and the embedded parts list take from the project (ProjectEquipment
    /// and ProjectEmbeddedParts over the add-in's project reader): one group an element of the tree with the
    /// element's devices counted by model, a node taken out of the specification not counted; one embedded-parts row
    /// a device standing on site under its tag, none for a device mounted in a cabinet.
    /// </summary>
    public sealed class SpecificationEquipmentTests
    {
        [Fact]
        public void Devices_are_counted_in_their_elements_group_and_each_on_site_device_gets_an_embedded_parts_row()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var subsystem = model.Systems.AddElement(SystemElementKind.FunctionalSubsystem, system);
            var sensor = new DbAsuSensor { DbId = 7, DbName = "TE-100" };
            var onSite = model.Nodes.AddDevices(subsystem, sensor, 3);
            model.Nodes.AddDevice(system, sensor);
            model.Nodes.AddDevices(subsystem, sensor, 1, AsuDeviceInstallation.MountedInCabinet);
            model.Nodes.SetInSpecification(onSite[2], false);
            var reader = new ProjectReader(model);

            var group = Assert.Single(new ProjectEquipment(reader).Collect(_ => null));
            Assert.Equal(model.Systems.TitleOf(system), group.Name);
            Assert.Equal((sensor, 1), Assert.Single(group.Records.Select(r => ((DbAsuSensor)r.Record, r.Count))));
            var child = Assert.Single(group.Groups);
            Assert.Equal(model.Systems.TitleOf(subsystem), child.Name);
            Assert.Equal(3, Assert.Single(child.Records).Count);

            var parts = new ProjectEmbeddedParts(reader).Collect();
            Assert.Equal(4, parts.Length);
            Assert.Equal(4, parts.Select(part => part.Position).Distinct().Count());
            Assert.Contains(parts, part => part.Position.Contains(onSite[0].InstanceName));
        }
    }
}
