using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Studio.Tree;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project editor's "add device" (NodeCommands) on an element of the systems tree: the device picked
    /// from the catalog goes in as many stand-alone nodes as the user asks for, named on from those already there,
    /// and the first is shown; a cancelled pick or count adds nothing. The tree's selection is a stand-in over the
    /// editor's own element rows.
    /// </summary>
    public sealed class NodeCommandsTests
    {
        [Fact]
        public void A_picked_device_is_added_as_many_times_as_asked_under_names_of_its_own_and_a_cancel_adds_nothing()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var subsystem = model.Systems.AddElement(SystemElementKind.FunctionalSubsystem,
                model.Systems.AddElement(SystemElementKind.System, null));
            IDbObject picked = new DbAsuSensor { DbId = 7, DbName = "TE-100", SensorKind = AsuSensorKind.Temperature };
            int? count = 2;
            var dialogs = new Mock<INodeDialogs>();
            dialogs.Setup(d => d.PickRecord(It.IsAny<ImmutableArray<Type>>(), It.IsAny<IDbObject>())).Returns(() => picked);
            dialogs.Setup(d => d.AskInstanceCount(It.IsAny<InstanceCountQuestion>())).Returns(() => count);
            var selection = new Selection { SelectedRow = new SystemElementTreeItem(subsystem, new RowServices(model, dialogs.Object, null)) };
            var commands = new NodeCommands(new CommandServices(model, dialogs.Object, selection), dialogs.Object);

            Assert.True(commands.AddDeviceCommand.CanExecute(null));
            commands.AddDevice();
            count = 3;
            commands.AddDevice();
            var nodes = model.Nodes.NodesOf(subsystem);
            Assert.Equal(5, nodes.Length);
            Assert.All(nodes, node => Assert.Same(picked, node.CatalogObject));
            Assert.Equal(5, nodes.Select(node => node.InstanceName).Distinct(StringComparer.CurrentCultureIgnoreCase).Count());
            Assert.Equal(new TreeRowKey[] { nodes[0].Key(), nodes[2].Key() }, selection.Shown);

            count = null;
            commands.AddDevice();
            picked = null;
            count = 1;
            commands.AddDevice();
            Assert.Equal(5, model.Nodes.NodesOf(subsystem).Length);
        }

        // The systems tab's tree as the commands see it: one selected row, and the rows the commands show.
        private sealed class Selection : IEditorSelection
        {
            public List<TreeRowKey> Shown { get; } = new List<TreeRowKey>();
            public IProjectRow SelectedRow { get; set; }
            public ImmutableArray<IItem> SelectedItems => ImmutableArray.Create((IItem)SelectedRow);
            public ImmutableArray<IProjectRow> SelectedRows => ImmutableArray.Create(SelectedRow);
            public void Show(TreeRowKey key) => Shown.Add(key);
            public void ShowInProject(TreeRowKey key) => Shown.Add(key);
            public ImmutableArray<TreeRowKey> RowsAbove(IProjectRow row) => throw new NotSupportedException();
            public IItem Find(TreeRowKey key) => throw new NotSupportedException();
            public void Select(IItem row) => throw new NotSupportedException();
            public void Refresh() => throw new NotSupportedException();
            public void Rebuild(ImmutableArray<TreeRowKey> keys) => throw new NotSupportedException();
            public void ShowTrees(ImmutableArray<TreeRowKey> keys) => throw new NotSupportedException();
            public void Reveal(TreeRowKey key) => throw new NotSupportedException();
        }
    }
}
