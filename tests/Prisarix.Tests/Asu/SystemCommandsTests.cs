using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Studio.Tree;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project editor's system commands (SystemCommands) as the systems tab's toolbar binds them: create a
    /// system, and split the selected element territorially or functionally, each offered only where the element's
    /// kind may hold the part; the new element is shown in the tree. The tree's selection is a stand-in over the
    /// editor's own element rows.
    /// </summary>
    public sealed class SystemCommandsTests
    {
        [Fact]
        public void A_created_system_is_split_where_its_kind_allows_and_each_new_element_is_shown()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var dialogs = Mock.Of<IEditorDialogs>();
            var selection = new Selection();
            var commands = new SystemCommands(new CommandServices(model, dialogs, selection));
            var rows = new RowServices(model, dialogs, null);

            commands.CreateSystemCommand.Execute(null);
            var system = Assert.Single(model.Systems.Roots);
            Assert.Equal(SystemElementKind.System, system.Kind);
            Assert.Equal(new TreeRowKey[] { system.Key() }, selection.Shown);

            selection.SelectedRow = new SystemElementTreeItem(system, rows);
            Assert.True(commands.SplitTerritoriallyCommand.CanExecute(null));
            commands.SplitTerritoriallyCommand.Execute(null);
            var block = Assert.Single(model.Systems.ChildrenOf(system));
            Assert.Equal(SystemElementKind.TerritorialBlock, block.Kind);
            Assert.Equal(new TreeRowKey[] { system.Key(), block.Key() }, selection.Shown);

            var subsystem = model.Systems.AddElement(SystemElementKind.FunctionalSubsystem, block);
            selection.SelectedRow = new SystemElementTreeItem(subsystem, rows);
            Assert.False(commands.SplitTerritoriallyCommand.CanExecute(null));
            commands.SplitTerritorially();
            Assert.Empty(model.Systems.ChildrenOf(subsystem));
            Assert.True(commands.SplitFunctionallyCommand.CanExecute(null));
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
