/*
 * Turns editor actions into commands and carries them out against the project model, showing the
 * result by rebuilding the tree. Every enablement predicate reads the shared selection, mostly a
 * single selected project row, and each action checks its gate again before it acts. Additions
 * first pass through dialogs, where a cancelled pick ends the action; then the model creates the
 * item and Show rebuilds the tree around its key. Dropping signals and the Connect command both
 * route through Drop to the target row's signal target. Refresh has to be called when the
 * selection changes, so that connect targets are recomputed and the aggregate availability
 * properties are re-announced.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Undo;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Rows;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell
{
    /// <summary>Команды редактора проекта: одни дерева, другие - главного окна, третьи - обоих.</summary>
    public sealed class ProjectEditorCommands : IProjectEditorCommands, INotifyPropertyChanged
    {
        /// <summary>
        /// Source of undo history, roots and element creation; every add and delete goes through
        /// it.
        /// </summary>
        private readonly AsuProjectModel _model;

        /// <summary>
        /// Every user prompt comes from here; a null pick or count cancels the action it was asked
        /// for.
        /// </summary>
        private readonly IProjectEditorDialogs _dialogs;

        private readonly IMenuCommandRunner _menuCommands;

        /// <summary>
        /// Shared state read by every predicate and action: the selected items, tree rebuilding,
        /// open connect targets and the arrangement window flag.
        /// </summary>
        private readonly IEditorSelection _selection;

        /// <summary>
        /// Each of the five dependencies is checked for null before use; documents is not stored
        /// and lives only inside the scheme command lambdas.
        /// </summary>
        internal ProjectEditorCommands(AsuProjectModel model, IProjectEditorDialogs dialogs,
            IMenuCommandRunner menuCommands, IProjectDocuments documents, IEditorSelection selection)
        {
            Guard.ThrowIf.Argument.IsNull(model);
            Guard.ThrowIf.Argument.IsNull(dialogs);
            Guard.ThrowIf.Argument.IsNull(menuCommands);
            Guard.ThrowIf.Argument.IsNull(documents);
            Guard.ThrowIf.Argument.IsNull(selection);

            _model = model;
            _dialogs = dialogs;
            _menuCommands = menuCommands;
            _selection = selection;

            // A model without History disables both commands, just as an empty undo or redo stack
            // does.
            UndoCommand = new RelayCommand(_ => Undo(), _ => _model.History is { CanUndo: true });
            RedoCommand = new RelayCommand(_ => Redo(), _ => _model.History is { CanRedo: true });

            CreateSystemCommand = new RelayCommand(_ => CreateSystem());
            // The same kind check is repeated in Split, so a call made after the selection has
            // changed does nothing.
            SplitTerritoriallyCommand =
                new RelayCommand(_ => SplitTerritorially(),
                    _ => SelectedRow is { } row && row.CanHold(SystemElementKind.Territorial));
            SplitFunctionallyCommand =
                new RelayCommand(_ => SplitFunctionally(),
                    _ => SelectedRow is { } row && row.CanHold(SystemElementKind.Functional));
            AddNodesCommand = new RelayCommand(_ => AddNodes(), _ => SelectedRow is { } row && row.CanHoldNodes());
            AddDeviceCommand = new RelayCommand(_ => AddDevice(), _ => SelectedRow is { } row && row.CanHoldNodes());

            AddCabinetCommand = new RelayCommand(_ => AddCabinet(), _ => SelectedRow?.ElementForCabinet is not null);
            AddControllerCommand =
                new RelayCommand(_ => AddController(), _ => SelectedRow is { } row && row.CanHoldControllers());
            AddModuleCommand = new RelayCommand(_ => AddModule(), _ => SelectedRow is { } row && row.CanHoldModules());

            // The target arrives as the command parameter; any other parameter both disables the
            // command and is ignored. The rows come from the selection at execution time.
            ConnectCommand = new RelayCommand(
                target =>
                {
                    if (target is ConnectTarget connectTarget)
                        ConnectTo(_selection.SelectedItems, connectTarget);
                },
                target => target is ConnectTarget);
            // Items that are not project rows are filtered out by SelectedRows, so they neither
            // block nor take part; at least one project row is needed, and each must allow
            // disconnecting.
            DisconnectCommand = new RelayCommand(_ => Disconnect(),
                _ => SelectedRows is { IsEmpty: false } rows && rows.All(row => row.CanDisconnect));
            DeleteCommand = new RelayCommand(_ => DeleteSelected(), _ => SelectedRow is { CanDelete: true });

            // Scheme drawing depends only on whether the model has any root, not on the selection.
            DivisionSchemeCommand =
                new RelayCommand(_ => documents.DrawDivisionScheme(), _ => !model.Roots.IsEmpty);
            StructuralSchemeCommand =
                new RelayCommand(_ => documents.DrawStructuralScheme(), _ => !model.Roots.IsEmpty);
            AutomationSchemeCommand =
                new RelayCommand(_ => documents.DrawAutomationScheme(), _ => !model.Roots.IsEmpty);
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public ICommand UndoCommand { get; }

        public ICommand RedoCommand { get; }

        public ICommand CreateSystemCommand { get; }

        public ICommand SplitTerritoriallyCommand { get; }

        public ICommand SplitFunctionallyCommand { get; }

        public ICommand AddNodesCommand { get; }

        public ICommand AddDeviceCommand { get; }

        public ICommand AddCabinetCommand { get; }

        public ICommand AddControllerCommand { get; }

        public ICommand AddModuleCommand { get; }

        public ICommand ConnectCommand { get; }

        public ICommand DisconnectCommand { get; }

        public ICommand DeleteCommand { get; }

        public ICommand DivisionSchemeCommand { get; }

        public ICommand StructuralSchemeCommand { get; }

        public ICommand AutomationSchemeCommand { get; }

        /// <summary>
        /// Computed on every read; bindings learn about changes only through the events that
        /// Refresh raises.
        /// </summary>
        public bool CanSplit => AnyCanExecute(SplitTerritoriallyCommand, SplitFunctionallyCommand);

        public bool CanAddToSystems => AnyCanExecute(AddNodesCommand, AddDeviceCommand);

        /// <summary>В шкаф - сам шкаф, его контроллер и его модуль: что именно, определяет выделенная строка.</summary>
        public bool CanAddToCabinets =>
            AnyCanExecute(AddCabinetCommand, AddControllerCommand, AddModuleCommand);

        /// <summary>Схема нужна лишь непустому проекту.</summary>
        public bool CanDrawSchemes =>
            AnyCanExecute(DivisionSchemeCommand, StructuralSchemeCommand, AutomationSchemeCommand);

        /// <summary>Цели сигналов выделенных строк - пустые, когда выделение не в дереве шкафов.</summary>
        public ImmutableArray<ConnectTarget> ConnectTargets { get; private set; } = ImmutableArray<ConnectTarget>.Empty;

        /// <summary>Пункт «Соединить» всплывает по появлению первой цели и пропадает по исчезновении последней.</summary>
        public bool CanConnect => !ConnectTargets.IsEmpty;

        /// <summary>Окно раскладки показано.</summary>
        public bool ArrangementShown => _selection.ArrangementShown;

        /// <summary>
        /// With no history this does nothing; otherwise ShowMove rebuilds around whatever rows the
        /// step touched.
        /// </summary>
        public void Undo()
        {
            if (_model.History is { } history)
                ShowMove(history.Undo());
        }

        public void Redo()
        {
            if (_model.History is { } history)
                ShowMove(history.Redo());
        }

        /// <summary>Новый системный элемент - корневым проекта.</summary>
        public void CreateSystem() => _selection.ShowInProject(
            (TreeRowKey)_model.AddElement(SystemElementKind.System, null).Key());

        /// <summary>Добавить в выделенный элемент территориальную часть.</summary>
        public void SplitTerritorially() => Split(SystemElementKind.Territorial);

        /// <summary>Добавить в выделенный элемент функциональную часть.</summary>
        public void SplitFunctionally() => Split(SystemElementKind.Functional);

        /// <summary>Узлы по выбранному шаблону - в выделенный элемент, в указанном числе.</summary>
        public void AddNodes()
        {
            // The gates run in order and short-circuit: cancelling the template means the count is
            // never asked for.
            if (SelectedRow?.Container is not { } element || _dialogs.PickTemplate() is not { } template
                || _dialogs.AskInstanceCount(InstanceCountQuestion.Nodes) is not { } count)
                return;

            // Only the first created node is shown; indexing [0] requires the model to return at
            // least one node for the chosen count.
            Show((TreeRowKey)_model.AddNodes(element, template, count)[0].Key());
        }

        /// <summary>То же - для устройств.</summary>
        public void AddDevice()
        {
            // The device dialog is offered the model's device tables; the count question is
            // specific to devices.
            if (SelectedRow?.Container is not { } element
                || _dialogs.PickDevice(_model.DeviceTables) is not { } device
                || _dialogs.AskInstanceCount(InstanceCountQuestion.Devices) is not { } count)
                return;

            Show((TreeRowKey)_model.AddDevices(element, device, count)[0].Key());
        }

        /// <summary>Новый шкаф - в выделенный системный элемент, если строка способна его подержать.</summary>
        public void AddCabinet()
        {
            // No dialog is involved; if the row cannot host a cabinet, nothing happens.
            if (SelectedRow?.ElementForCabinet is { } element)
                Show((TreeRowKey)_model.Cabinets.Add(element).Key());
        }

        /// <summary>Контроллер - выбранный в своей библиотеке, в выделенный шкаф.</summary>
        public void AddController()
        {
            if (SelectedRow?.Cabinet is not { } cabinet
                || _dialogs.PickController() is not { } controller)
                return;

            Show((TreeRowKey)_model.CabinetDevices.AddController(cabinet, controller).Key());
        }

        /// <summary>Модуль - выбранный среди подходящих выделенному месту, на это место.</summary>
        public void AddModule()
        {
            // The dialog is given the place's tables, its fit test and its preparation step, so it
            // offers only modules this place accepts.
            if (SelectedRow?.ModulePlace is not { } place
                || _dialogs.PickModule(place.Tables, place.Fits, place.Prepare) is not { } module)
                return;

            // The place may return no position, and then the tree is left as it is.
            if (place.Add(module) is { } position)
                Show((TreeRowKey)position.Key());
        }

        /// <summary>
        /// Moves the signals of the dragged rows onto the signal target of the row they were
        /// dropped on.
        /// </summary>
        public void Drop(IEnumerable<IItem> dragged, IItem target)
        {
            Guard.ThrowIf.Argument.IsNull(dragged);

            // Бросают только туда, где есть цель сигналов.
            if (target is not IProjectTreeItem row || row.SignalTarget is not { } signals)
                return;

            // Dragged rows that are the target or contain it are excluded; Take reports how many
            // signals moved and which ones did not fit.
            SignalTransfer transfer = signals.Take(SignalsDroppedOn(target, dragged.ToImmutableArray()));
            // The tree is rebuilt around the target only if at least one signal actually moved.
            if (transfer.Moved > 0)
                Show(row.Key);

            // A partial move shows both the rebuilt tree and this warning, which names the target
            // and summarises the connections that were left over.
            if (!transfer.Overflow.IsEmpty)
                _dialogs.ShowWarning(string.Format(AsuDbLocalizationDictionary.ВместеСпривязкойВ.GetLocalizedString(),
                    signals.Title, ConnectionNeed.Of(transfer.Overflow).Summary()));
        }

        /// <summary>
        /// Uses the same signal set as Drop; a row without a signal target, or an empty preview,
        /// refuses the drop.
        /// </summary>
        public bool CanDrop(IEnumerable<IItem> dragged, IItem target)
        {
            Guard.ThrowIf.Argument.IsNull(dragged);

            return target is IProjectTreeItem row
                   && row.SignalTarget?.Preview(SignalsDroppedOn(target, dragged.ToImmutableArray())) is { IsEmpty: false };
        }

        /// <summary>Цели - сигнальные шкафы среди открытых, принимающие сигналы выделенных строк.</summary>
        public ImmutableArray<ConnectTarget> ConnectTargetsOf(ImmutableArray<IItem> rows) =>
            !rows.IsEmpty && _selection.InCabinetsTree(rows[0])
                ? _selection.Targets.Where(target => target.Takes(SignalsDroppedOn(target.Row, rows)))
                          .ToImmutableArray()
                : ImmutableArray<ConnectTarget>.Empty;

        /// <summary>Привязка выделенных сигналов к выбранной цели - как бросок сигналов на то же место.</summary>
        public void ConnectTo(ImmutableArray<IItem> rows, ConnectTarget target)
        {
            // Reusing Drop gives Connect the same rebuild and overflow warning as a drag onto the
            // target's row.
            Guard.ThrowIf.Argument.IsNull(target);

            Drop(rows, target.Row);
        }

        public void Disconnect()
        {
            // Snapshot taken once, so the check and the loop see the same rows.
            ImmutableArray<IProjectTreeItem> rows = SelectedRows;
            // All or nothing: one row that cannot disconnect stops the whole batch.
            if (rows.IsEmpty || rows.Any(row => !row.CanDisconnect))
                return;

            // Ancestors of the first row are captured before anything changes, so their expansion
            // can be restored after the rebuild.
            ImmutableArray<TreeRowKey> expanded = _selection.RowsAbove(rows[0]);
            bool moved = false;
            // Every row is disconnected even after one succeeds; the flag only records that
            // something changed.
            foreach (IProjectTreeItem row in rows)
            {
                if (row.Disconnect())
                    moved = true;
            }

            if (moved)
                _selection.Rebuild(expanded);
        }

        /// <summary>Поднять окно раскладки.</summary>
        public void ShowArrangement() => _selection.ArrangementShown = true;

        public void DeleteSelected()
        {
            IProjectTreeItem? row = SelectedRow;
            // Confirmation comes last, so the question is shown only for a row that can actually
            // be deleted.
            if (row is null || !row.CanDelete || !_dialogs.Confirm(row.DeleteQuestion))
                return;

            TreeRowKey? above = row.ParentKey; // Удаление схлопнет родителя - его и будем раскрывать снова.

            // Attempt runs the deletion; on success the parent is expanded again, while a deleted
            // root rebuilds with nothing expanded.
            if (_model.Attempt(row.Delete))
            {
                _selection.Rebuild(above is { } expanded
                    ? ImmutableArray.Create(expanded)
                    : ImmutableArray<TreeRowKey>.Empty);
                return;
            }

            // On failure the row still exists, so after the warning it is shown and selected
            // again.
            _dialogs.ShowWarning(string.Format(AsuProjectEditorLocalizationDictionary.НеУдалосьУдалить.GetLocalizedString(), row.Text));
            Show(row.Key);
        }

        public void RunFromMenu(Action command)
        {
            Guard.ThrowIf.Argument.IsNull(command);

            _menuCommands.Run(command);
        }

        /// <summary>Пересчитать цели соединения и известить о доступности пунктов.</summary>
        internal void Refresh()
        {
            // Must run after a selection change; the Can* getters are live, but bindings only
            // re-read them when these events are raised.
            ConnectTargets = ConnectTargetsOf(_selection.SelectedItems);

            Raise(nameof(CanSplit), nameof(CanAddToSystems), nameof(CanAddToCabinets), nameof(CanDrawSchemes),
                nameof(ConnectTargets), nameof(CanConnect));
        }

        /// <summary>
        /// Null when nothing or several items are selected, or when the single item is not a
        /// project row.
        /// </summary>
        private IProjectTreeItem? SelectedRow =>
            _selection.SelectedItems.Length == 1 ? _selection.SelectedItems[0] as IProjectTreeItem : null;

        private ImmutableArray<IProjectTreeItem> SelectedRows =>
            _selection.SelectedItems.OfType<IProjectTreeItem>().ToImmutableArray();

        /// <summary>
        /// Adds a child element of the given kind under the row's container and shows it.
        /// </summary>
        private void Split(SystemElementKind kind)
        {
            if (SelectedRow is { } row && row.CanHold(kind))
                Show((TreeRowKey)_model.AddElement(kind, row.Container).Key());
        }

        private void ShowMove(HistoryMove move)
        {
            // A step that touched no rows and was not refused needs neither a rebuild nor a
            // message.
            if (move.Rows.IsEmpty && !move.Refused)
                return;

            ImmutableArray<IProjectTreeItem> selected = SelectedRows;
            // The rebuild keeps the current selection and the rows the step changed; the ancestors
            // of the first selected row are added so it stays visible.
            IEnumerable<TreeRowKey> rebuild = selected.Select(row => row.Key).Concat(move.Rows.Select(row => (TreeRowKey)row));
            if (selected.FirstOrDefault() is { } current)
                rebuild = rebuild.Concat(_selection.RowsAbove(current));

            _selection.Rebuild(rebuild.ToImmutableArray());
            // The warning follows the rebuild, so the tree already reflects whatever part of the
            // step succeeded.
            if (move.Refused)
                _dialogs.ShowWarning(AsuProjectEditorLocalizationDictionary.НеУдалосьОтменить.GetLocalizedString());
        }

        private void Show(TreeRowKey row) => _selection.Rebuild(ImmutableArray.Create(row));

        /// <summary>
        /// The commands are asked with a null parameter, which the grouped predicates ignore.
        /// </summary>
        private static bool AnyCanExecute(params ICommand[] commands) => commands.Any(command => command.CanExecute(null));

        private void Raise(params string[] propertyNames)
        {
            foreach (string name in propertyNames)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// For example, dragging a cabinet row onto one of its own child rows: Holds reports that
        /// the cabinet contains the target, so the cabinet's signals are left out. Items that are
        /// not project rows contribute nothing.
        /// </summary>
        private static ImmutableArray<DeviceConnection> SignalsDroppedOn(IItem target, ImmutableArray<IItem> dragged) =>
            dragged.Where(item => !Holds(item, target)).OfType<IProjectTreeItem>().SelectMany(item => item.SignalsToMove)
                .ToImmutableArray();

        /// <summary>Строка, под которой в дереве сидит другая, - перетаскивать ее в себя бессмысленно.</summary>
        private static bool Holds(IItem row, IItem other) =>
            ReferenceEquals(row, other) || (row is IItemComposite { Children: var children }
                                            && children.Any(child => Holds(child, other)));
    }
}
