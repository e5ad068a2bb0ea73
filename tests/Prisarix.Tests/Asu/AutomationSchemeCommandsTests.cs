/*
 * Wires the editor's scheme button to the real command objects and checks it end to end. The
 * button's project documents send a command string to the CAD command line, whose callback at once
 * runs the action registered under that name. The drawing writes to sheets whose Redraw calls are
 * recorded. The test steps through an empty project, two systems with one sensor each, a selection
 * of one signal row, and a second sheet that fails to open. One DocumentRequests object is given
 * to both the button's documents and the picked-scheme command, which is how the button's
 * selection reaches that command.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.Acad.CadCommand;
using Prisarix.ASU.AddIn.CadCommand;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Schemes;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.Cad.Impl.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.CAE.RoomsAndFloors.IfcRoomImport.Interfaces;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.Platform.PlatformIfaces;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The automation scheme as the project editor's scheme button asks for it (SchemeCommands over
    /// AsuProjectDocuments, which types ASU_AUTOMATION_SCHEME or ASU_PICKED_AUTOMATION_SCHEME, the commands registered
    /// as the add-in registers them) over the project model: each system whose devices have signals gets its own
    /// sheet, redrawn with the signals' captions; with signal rows selected only the systems that hold them are drawn,
    /// once a request; a project without signals gets a message and no sheet, and a sheet that does not open is named
    /// in one warning.
    /// </summary>
    public sealed class AutomationSchemeCommandsTests
    {
        [Fact]
        public void The_editors_button_draws_each_system_with_signals_on_its_own_sheet_or_the_selected_ones_and_none_gets_a_message()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            // Default caption and one sheet per division element, which gives each system its own
            // sheet here.
            var settings = Mock.Of<IAutomationSchemeSettings>(s => s.Caption == AutomationSchemeCaption.Default
                && s.Sheets == AutomationSchemeSheets.ByDivisionElement);
            var sheets = new Mock<IProjectSchemeSheets>();
            var objects = new Mock<ISchemeSheetObjects>();
            // Drawn returns no symbols, so every sheet is treated as holding nothing yet.
            objects.Setup(o => o.Drawn()).Returns(ImmutableArray<DrawnSymbol>.Empty);
            // Each Redraw's paper number and sheet drawings, in call order, so the test can see
            // which sheets were drawn and what labels they hold.
            var redrawn = new List<(int Paper, ImmutableArray<SheetDrawing> Sheets)>();
            objects.Setup(o => o.Redraw(It.IsAny<int>(), It.IsAny<ImmutableArray<SheetDrawing>>(), It.IsAny<ImmutableArray<SheetSymbol>>()))
                .Callback<int, ImmutableArray<SheetDrawing>, ImmutableArray<SheetSymbol>>((paper, drawings, _) => redrawn.Add((paper, drawings)))
                .Returns(true);
            // Every text style measures height 2.5 and 1.75 per character; "Temperature" (11
            // characters) is 19.25 wide.
            var texts = Mock.Of<ISchemeTexts>(t => t.TextOf(It.IsAny<string>()) == new SheetText(2.5, text => text.Length * 1.75));
            var messages = new Mock<IMessageBox>();
            var scheme = new ProjectAutomationScheme(new ProjectReader(model), settings);
            var drawing = new AutomationSchemeDrawing(sheets.Object, objects.Object, texts, messages.Object);
            var requests = new DocumentRequests();
            // Registered through the real command handler, so the names and actions are the ones
            // the add-in registers.
            var commands = Registered(new DrawAutomationScheme(scheme, drawing, messages.Object),
                new DrawPickedAutomationScheme(requests, scheme, drawing, messages.Object));
            var commandLine = new Mock<IAcadCmdService>();
            // The trailing newline that submits a typed command is trimmed to find its name in the
            // registered actions.
            commandLine.Setup(c => c.SendStringToExecute(It.IsAny<string>())).Callback<string>(text => commands[text.TrimEnd('\n')]());
            var selection = new Selection();
            var button = new SchemeCommands(model, new AsuProjectDocuments(commandLine.Object, Mock.Of<IIfcBuildingImporter>(), requests),
                selection).AutomationSchemeCommand;

            // Empty project: the button cannot execute, and the command run directly shows one
            // information message and opens no sheet.
            Assert.False(button.CanExecute(null));
            commands[DrawAutomationScheme.CommandName]();
            messages.Verify(m => m.Show(It.IsAny<object>(), It.IsAny<object>(), MessageBoxButton.OK, MessageBoxImage.Information), Times.Once);
            sheets.Verify(s => s.Open(It.IsAny<SchemePartKey>(), It.IsAny<string>()), Times.Never);

            var first = model.Systems.AddElement(SystemElementKind.System, null);
            var second = model.Systems.AddElement(SystemElementKind.System, null);
            // Only TE1's signal gets a caption, but TE2's system also has a signal, so both
            // systems are drawn.
            var firstNode = Sensor(store, first, "TE1");
            model.SignalTexts.SetText(firstNode.Connections()[0], new AsuSignalText("Temperature", AsuSignalRange.Empty, ""));
            Sensor(store, second, "TE2");
            // Open gives paper 11 for the first system's sheet and 12 for the second's.
            sheets.Setup(s => s.Open(SchemePartKey.Of(first), It.IsAny<string>())).Returns(11);
            sheets.Setup(s => s.Open(SchemePartKey.Of(second), It.IsAny<string>())).Returns(12);

            Assert.True(button.CanExecute(null));
            button.Execute(null);
            // Both systems drawn, first then second, and the caption appears among the first
            // sheet's labels.
            Assert.Equal(new[] { 11, 12 }, redrawn.Select(r => r.Paper));
            Assert.Contains("Temperature", redrawn[0].Sheets.SelectMany(s => s.Picture.Labels).Select(l => l.Text));
            sheets.Verify(s => s.Show(11), Times.Once);

            redrawn.Clear();
            // A selected row holding TE1's signals limits the picked scheme to the first system.
            selection.SelectedItems = ImmutableArray.Create<IItem>(new SignalRow(firstNode.Connections()));
            button.Execute(null);
            // Running the picked command again adds nothing, because the button's request was used
            // by the run it started; paper 11 is drawn once.
            commands[DrawPickedAutomationScheme.CommandName]();
            Assert.Equal(new[] { 11 }, redrawn.Select(r => r.Paper));

            // The second sheet now fails to open, and the plain command warns once, naming that
            // system's title.
            sheets.Setup(s => s.Open(SchemePartKey.Of(second), It.IsAny<string>())).Returns((int?)null);
            commands[DrawAutomationScheme.CommandName]();
            messages.Verify(m => m.Show(It.Is<object>(text => text.ToString().Contains(model.Systems.TitleOf(second))), It.IsAny<object>(),
                MessageBoxButton.OK, MessageBoxImage.Warning), Times.Once);
        }

        /// <summary>
        /// A sensor instance whose catalog device has one AI signal; the device's DbId is 40 plus
        /// the store's current Version.
        /// </summary>
        private static DbAsuNodeInstance Sensor(MemoryProjectStore store, DbAsuSystemElement element, string name)
        {
            var device = new DbAsuSensor { DbId = 40 + store.Version, DbName = "Sensor" };
            device.Children.Add(new DbOpsTrainKitItem { TrainId = 1, Number = 1, DbSlotSocket = new DbOpsLink { DbId = 3, DbName = "AI" } });
            return store.Add<DbAsuNodeInstance>(row => { row.Element = element; row.InstanceName = name; row.CatalogObject = device; });
        }

        // A signal row of the editor's tree as the scheme button reads it: the signals it stands for. (A proxy of the
        // tree's row interfaces made by Moq left the runtime unable to start the Studio later in the same process.)
        private sealed class SignalRow : Item, ISignalRow
        {
            public SignalRow(ImmutableArray<DeviceConnection> signals) => Signals = signals;
            public ImmutableArray<DeviceConnection> Signals { get; }
            public ImmutableArray<DeviceConnection> SignalsToMove => Signals;
            public ImmutableArray<NodeDevice> Devices => NodeDevices.Of(Signals);
            /// <summary>
            /// The single signal when the row holds exactly one, otherwise null.
            /// </summary>
            public DeviceConnection? Signal => Signals.Length == 1 ? Signals[0] : null;
            public TreeRowKey Key => default;
            public string Text => string.Empty;
            public TreeRowKey? ParentKey => null;
            public object CreateProperties() => null;
        }

        // The editor's tree as the scheme button reads it: the rows selected.
        private sealed class Selection : IEditorSelection
        {
            /// <summary>
            /// Settable so the test can pick rows; every other member throws, so any call to one
            /// fails the test.
            /// </summary>
            public ImmutableArray<IItem> SelectedItems { get; set; } = ImmutableArray<IItem>.Empty;
            public IProjectRow SelectedRow => throw new System.NotSupportedException();
            public ImmutableArray<IProjectRow> SelectedRows => throw new System.NotSupportedException();
            public ImmutableArray<TreeRowKey> RowsAbove(IProjectRow row) => throw new System.NotSupportedException();
            public IItem Find(TreeRowKey key) => throw new System.NotSupportedException();
            public void Select(IItem row) => throw new System.NotSupportedException();
            public void Refresh() => throw new System.NotSupportedException();
            public void Rebuild(ImmutableArray<TreeRowKey> keys) => throw new System.NotSupportedException();
            public void ShowTrees(ImmutableArray<TreeRowKey> keys) => throw new System.NotSupportedException();
            public void Show(TreeRowKey key) => throw new System.NotSupportedException();
            public void ShowInProject(TreeRowKey key) => throw new System.NotSupportedException();
            public void Reveal(TreeRowKey key) => throw new System.NotSupportedException();
        }

        /// <summary>
        /// Runs the real CadCommandHandler over the commands with a support checker that accepts
        /// every name, captures each registration passed to Register, and maps its name to its
        /// action; the cast throws if a registration is not a CadCommandRegistration.
        /// </summary>
        private static Dictionary<string, System.Action> Registered(params ICadCommand[] commands)
        {
            var registered = new List<ICadCommandRegistration>();
            var register = new Mock<ICadCommandRegister>();
            register.Setup(r => r.Register(It.IsAny<ICadCommandRegistration>())).Callback<ICadCommandRegistration>(registered.Add);
            var checker = new Mock<ICadCommandSupportChecker>();
            checker.Setup(c => c.Support(It.IsAny<string>())).Returns(true);
            new CadCommandHandler(commands, new[] { checker.Object }, register.Object);
            return registered.Cast<CadCommandRegistration>().ToDictionary(r => r.Name, r => r.Action);
        }
    }
}
