using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Studio.Tree;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project editor's building-and-plan tab (LocationCommands) as its ribbon and tree menu run it: a level
    /// added under a free default name at the next elevation, and a copy of the selected level proposed under its
    /// name's next free number (width kept; a name without a number gets one), at the height of the level copied.
    /// A cancelled dialog adds nothing. The dialogs answer what they are offered.
    /// </summary>
    public sealed class LocationCommandsTests
    {
        [Fact]
        public void Levels_are_added_under_free_names_and_a_copy_takes_the_next_free_number_of_its_name()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var offered = new List<(string Name, double Elevation, double Height)>();
            var cancel = false;
            var dialogs = new Mock<ILocationDialogs>();
            dialogs.Setup(d => d.AskLevel(It.IsAny<AsuProjectEditorLocalizationDictionary>(), It.IsAny<string>(), It.IsAny<double>(), It.IsAny<double>()))
                .Returns<AsuProjectEditorLocalizationDictionary, string, double, double>((_, name, elevation, height) =>
                {
                    offered.Add((name, elevation, height));
                    return cancel ? null : new LevelChoice(null, name, elevation, height);
                });
            var selection = new Selection();
            var rows = new RowServices(model, dialogs.Object, null);
            var commands = new LocationCommands(new CommandServices(model, dialogs.Object, selection), dialogs.Object,
                Mock.Of<IProjectPlans>(), Mock.Of<Prisarix.ASU.ProjectEditor.Roles.IProjectDocuments>());

            commands.AddLevel();
            commands.AddLevel();
            var levels = model.Spatial.Levels.In(null);
            Assert.Equal(2, levels.Length);
            Assert.NotEqual(offered[0].Name, offered[1].Name);
            Assert.Equal((0.0, 3000.0), (offered[0].Elevation, offered[1].Elevation));
            Assert.Equal(levels.Select(level => LocationRowKeys.Of(level)), selection.Shown);

            var l07 = model.Spatial.Levels.Add("L07", 6000, 4500, null);
            model.Spatial.Levels.Add("L08", 10500, 3000, null);
            selection.SelectedRow = new LevelTreeItem(l07, ImmutableArray<PlanSheet>.Empty, null, rows);
            commands.CopyLevel();
            Assert.Equal(("L09", 13500.0, 4500.0), offered.Last());
            Assert.Contains(model.Spatial.Levels.In(null), level => level.Name == "L09");

            var kitchen = model.Spatial.Levels.Add("Kitchen", 20000, 3000, null);
            model.Spatial.Levels.Add("Kitchen 2", 23000, 3000, null);
            selection.SelectedRow = new LevelTreeItem(kitchen, ImmutableArray<PlanSheet>.Empty, null, rows);
            cancel = true;
            commands.CopyLevel();
            Assert.Equal("Kitchen 3", offered.Last().Name);
            Assert.Equal(7, model.Spatial.Levels.In(null).Length);
        }

        // The tab's tree as the commands see it: one selected row, and the rows the commands show.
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
