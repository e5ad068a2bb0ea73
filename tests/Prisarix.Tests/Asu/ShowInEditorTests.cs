using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.ASU.AddIn.Plans.Commands;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// "Show in the editor" on a device picked on the plan (ShowInEditorMenu and the [CadCommand]
    /// ASU_SHOW_IN_EDITOR): the context menu offers one item a tab of the project editor where the object has a row
    /// (its rows as the editor finds them, PlanObjectRows), and the item chosen, typed back as its number, opens
    /// that row; a number past the rows, a signed number or a selection of two objects opens none.
    /// </summary>
    public sealed class ShowInEditorTests
    {
        [Fact]
        public void The_menu_offers_the_tabs_holding_the_picked_device_and_the_chosen_one_opens_its_row()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var device = new DbAsuSensor { DbId = 40, DbName = "Sensor" };
            device.Children.Add(new DbOpsTrainKitItem { TrainId = 1, Number = 1, DbSlotSocket = new DbOpsLink { DbId = 3, DbName = "AI" } });
            store.Add<DbAsuNodeInstance>(row => { row.Element = system; row.InstanceName = "TE1"; row.CatalogObject = device; });
            var key = Assert.Single(model.Placeables.Items).Key;
            var level = model.Spatial.Levels.Add("L01", 0, 3000, null);
            Assert.True(model.Spatial.Places.Place(key, level, new PlanPose(100, 200, 0), 1500));
            var editor = new Locator(model);
            var menu = new ShowInEditorMenu(Mock.Of<IShowInEditorCommand>(), editor);
            var picked = new Mock<IPlanNode>();
            picked.Setup(p => p.Key).Returns(key);
            var selection = new List<IAcadObject> { picked.Object };
            var typed = "";
            var input = new Mock<IAcadHighlightManager>();
            input.Setup(i => i.AcadGetUserInput(It.IsAny<string>(), out It.Ref<string>.IsAny))
                .Callback(new Typed((string _, out string output) => output = typed));
            var command = new ShowInEditor(Mock.Of<ICadOpenService>(s => s.GetSelectedAcadObjects() == selection), input.Object, editor);

            var items = menu.GetContextMenuCommands(new ReadOnlyCollection<IAcadObject>(selection)).ToList();
            var rows = PlanObjectRows.Of(model, key);
            Assert.Equal(rows.Select(row => row.TabTitle), items.Select(item => item.Label));
            Assert.True(items.Count >= 2);
            foreach (var item in items)
            {
                typed = item.Parameters.TrimEnd('\n');
                command.Invoke();
            }
            Assert.Equal(rows.Select(row => row.Row), editor.Shown);

            editor.Shown.Clear();
            foreach (var wrong in new[] { items.Count.ToString(), "+0", " 0", "x" })
            {
                typed = wrong;
                command.Invoke();
            }
            typed = "0";
            selection.Add(picked.Object);
            command.Invoke();
            Assert.Empty(editor.Shown);
            Assert.False(menu.Support(new ReadOnlyCollection<IAcadObject>(selection)));
        }

        private delegate void Typed(string prompt, out string output);

        /// <summary>The project editor as the plan sees it: a plan object's rows as the editor finds them in the
        /// open project, and the rows it was asked to open.</summary>
        private sealed class Locator : IPlanObjectLocator
        {
            private readonly AsuProjectModel _model;

            public Locator(AsuProjectModel model) => _model = model;

            public List<TreeRowKey> Shown { get; } = new List<TreeRowKey>();

            public ImmutableArray<PlanObjectRow> RowsOf(SpatialKey planObject) => PlanObjectRows.Of(_model, planObject);

            public void ShowRow(TreeRowKey row) => Shown.Add(row);
        }
    }
}
