/*
 * Provides the commands of the "Building and plan" tab: levels, plan sheets, rooms, floor
 * transitions, placing equipment on plans, and moving rows between buildings, both as tree
 * context-menu entries and as ribbon buttons. The constructor wraps most actions in EditorCommand
 * objects, each pairing a label with a predicate over the selected rows. The ribbon reuses these
 * commands through On(_selection), or uses RelayCommands whose availability comes from the
 * placement keys of the selection. Each action reads the current selection, asks the user through
 * ILocationDialogs, and then either changes the model or hands the work to IProjectPlans. It then
 * makes the result visible through the selection's Show, Rebuild or Reveal. When a plan must be
 * picked, the active plan sheet is preferred; otherwise the user chooses from a list or sees a
 * warning.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;

using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.ObjectLib.Spatial.Import;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Команды вкладки «Здание и план»: уровни, планы уровней, помещения, межэтажные переходы, размещение
/// оборудования на плане, а также кнопки ленты и пункты меню дерева этой вкладки.
/// </summary>
public sealed class LocationCommands : ICommandSet
{
    /// <summary>
    /// The project model that actions change directly: levels, plans and places through Spatial,
    /// plus Placeables, Territories and Systems for titles.
    /// </summary>
    private readonly AsuProjectModel _model;
    private readonly ILocationDialogs _dialogs;
    private readonly IEditorSelection _selection;
    private readonly IProjectPlans _plans;
    private readonly IProjectDocuments _documents;

    /// <summary>
    /// Tree-menu commands. Each predicate decides whether its entry appears for the rows passed to
    /// MenuOf, and in most cases it checks the same row property that the action reads later.
    /// </summary>
    private readonly EditorCommand _addLevel;
    private readonly EditorCommand _createPlan;
    private readonly EditorCommand _attachPlan;
    private readonly EditorCommand _openPlan;
    private readonly EditorCommand _unbindPlan;
    private readonly EditorCommand _createRoom;
    private readonly EditorCommand _addRoom;
    private readonly EditorCommand _addFloorTransition;
    private readonly EditorCommand _importRooms;
    private readonly EditorCommand _showOnPlan;
    private readonly EditorCommand _unplace;
    private readonly EditorCommand _copyLevel;

    /// <summary>
    /// Создает команды вкладки.
    /// </summary>
    /// <param name="services">Общие службы редактора: модель проекта и выделение.</param>
    /// <param name="dialogs">Диалоги вкладки: вопросы, подтверждения, выбор плана и предупреждения.</param>
    /// <param name="plans">Листы планов уровней.</param>
    /// <param name="documents">Документы проекта: здесь чтение помещений из IFC.</param>
    internal LocationCommands(CommandServices services, ILocationDialogs dialogs, IProjectPlans plans,
        IProjectDocuments documents)
    {
        // All four dependencies are required, so a missing service fails here rather than on the
        // first command.
        Guard.ThrowIf.Argument.IsNull(services, nameof(services));
        Guard.ThrowIf.Argument.IsNull(dialogs, nameof(dialogs));
        Guard.ThrowIf.Argument.IsNull(plans, nameof(plans));
        Guard.ThrowIf.Argument.IsNull(documents, nameof(documents));

        _model = services.Model;
        _dialogs = dialogs;
        _selection = services.Selection;
        _plans = plans;
        _documents = documents;

        // действия меню дерева
        _addLevel = new EditorCommand(
                new MenuLabel(nameof(_addLevel), AsuProjectEditorLocalizationDictionary.ДобавитьУровень, LocationImages.Level),
                CommandGroup.Location, rows => rows.Length == 1 && rows[0] is IBuildingRow { CanAddLevel: true },
                AddLevel);
        // Creating and attaching a plan share HoldPlans: exactly one selected row, a level row
        // with LevelForPlans set.
        _createPlan = new EditorCommand(
                new MenuLabel(nameof(_createPlan), AsuProjectEditorLocalizationDictionary.ДобавитьНовыйПлан,
                    LocationImages.NewPlan), CommandGroup.Location, HoldPlans, CreatePlan);
        _attachPlan = new EditorCommand(
                new MenuLabel(nameof(_attachPlan), AsuProjectEditorLocalizationDictionary.ДобавитьСуществующийПлан,
                    LocationImages.AttachPlan), CommandGroup.Location, HoldPlans, AttachPlan);
        // Opening and unbinding share IsPlan: exactly one plan sheet row that has a sheet.
        _openPlan = new EditorCommand(
                new MenuLabel(nameof(_openPlan), AsuProjectEditorLocalizationDictionary.ОткрытьПлан,
                    LocationImages.Plan), CommandGroup.Location, IsPlan, OpenPlan);
        _unbindPlan = new EditorCommand(
                new MenuLabel(nameof(_unbindPlan), AsuProjectEditorLocalizationDictionary.ОтвязатьОтУровня,
                    LocationImages.Disconnect), CommandGroup.Location, IsPlan, UnbindPlan);
        // Drawing rooms and detecting rooms automatically share HoldRooms, which mirrors what
        // PlanForRooms reads.
        _createRoom = new EditorCommand(
                new MenuLabel(nameof(_createRoom), AsuProjectEditorLocalizationDictionary.СоздатьПомещение,
                    LocationImages.Room), CommandGroup.Location, HoldRooms, CreateRoom);
        _addRoom = new EditorCommand(
                new MenuLabel(nameof(_addRoom), AsuProjectEditorLocalizationDictionary.АвтоматическиОпределитьПомещение,
                    LocationImages.Room), CommandGroup.Location, HoldRooms, AddRoom);
        // The predicate tests LevelForTransitions, the same property AddFloorTransition uses to
        // find the plan.
        _addFloorTransition = new EditorCommand(
                new MenuLabel(nameof(_addFloorTransition),
                    AsuProjectEditorLocalizationDictionary.УстановитьМежэтажныйПереход,
                    LocationImages.FloorTransition), CommandGroup.Location,
                rows => rows.Length == 1 && rows[0] is ILevelRow { LevelForTransitions: not null },
                AddFloorTransition);
        // In the tree, importing is offered only on a single building row with CanImportRooms. The
        // ribbon button for the same action has no such check.
        _importRooms = new EditorCommand(
                new MenuLabel(nameof(_importRooms),
                    AsuProjectEditorLocalizationDictionary.ДобавитьПомещенияИзIfc, LocationImages.Room),
                CommandGroup.Location, rows => rows.Length == 1 && rows[0] is IBuildingRow { CanImportRooms: true },
                ImportRooms);
        // Both PlanObject and Level are required, matching the pattern in ShowOnPlan.
        _showOnPlan = new EditorCommand(
                new MenuLabel(nameof(_showOnPlan), AsuProjectEditorLocalizationDictionary.ПоказатьНаПлане,
                    LocationImages.ShowOnPlan), CommandGroup.Location,
                rows => rows.Length == 1 && rows[0] is IPlacedRow { PlanObject: not null, Level: not null },
                ShowOnPlan);
        // Unlike the single-row commands, this one accepts several rows, but every row must be a
        // placed row with a non-empty ToUnplace.
        _unplace = new EditorCommand(
                new MenuLabel(nameof(_unplace), AsuProjectEditorLocalizationDictionary.УбратьСПлана,
                    LocationImages.UnplaceFromPlan), CommandGroup.Location,
                rows => rows.All(row => row is IPlacedRow { ToUnplace.IsEmpty: false }), Unplace);
        // Copying a level is the only menu command here created without an image.
        _copyLevel = new EditorCommand(
                new MenuLabel(nameof(_copyLevel), AsuProjectEditorLocalizationDictionary.КопироватьУровень),
                CommandGroup.Location, rows => rows.Length == 1 && rows[0] is ILevelRow { LevelToCopy: not null },
                CopyLevel);

        // кнопки ленты
        RelayCommand addLevel = new(_ => AddLevel());
        // Selection-dependent ribbon buttons reuse the tree commands through On(_selection), so
        // they follow the same predicates. Adding a level and importing rooms are RelayCommands
        // built without an availability predicate; both actions can run with no suitable row, and
        // then the building is simply null.
        CreatePlanCommand = _createPlan.On(_selection);
        AttachPlanCommand = _attachPlan.On(_selection);
        CreateRoomCommand = _createRoom.On(_selection);
        AddRoomCommand = _addRoom.On(_selection);
        AddFloorTransitionCommand = _addFloorTransition.On(_selection);
        RelayCommand importRooms = new(_ => ImportRooms());
        // Placing and unplacing are enabled when at least one key is collected from the whole
        // selection. A mixed selection therefore qualifies as long as some placed row contributes
        // a key.
        PlaceOnPlanCommand = new RelayCommand(_ => PlaceOnPlan(), _ => !KeysToPlace().IsEmpty);
        PlaceInRoomCommand = new RelayCommand(_ => PlaceInRoom(), _ => !KeysToPlace().IsEmpty);
        ShowOnPlanCommand = _showOnPlan.On(_selection);
        UnplaceCommand = new RelayCommand(_ => Unplace(), _ => !KeysToUnplace().IsEmpty);
        // The 3D model button has no availability predicate; BuildModel itself decides whether to
        // ask for confirmation.
        RelayCommand buildModel = new(_ => BuildModel());
        // The order of buttons in the "Add" drop-down is the order of the ImmutableArray.Create
        // arguments.
        Add = new CommandDropDown(
            new BarLabel(AsuProjectEditorLocalizationDictionary.Добавить,
                AsuProjectEditorLocalizationDictionary.ДобавитьУровеньПланПомещенияИлиПереход, "AddLevelIcon"),
            ImmutableArray.Create(
                new CommandButton(new BarLabel(SpatialDbLocalizationDictionary.Уровень,
                    AsuProjectEditorLocalizationDictionary.ДобавитьУровеньВЗдание, LocationImages.Level), addLevel),
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.НовыйПлан,
                    AsuProjectEditorLocalizationDictionary.СоздатьЛистПланаУровня, LocationImages.NewPlan),
                    CreatePlanCommand),
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.СуществующийПлан,
                    AsuProjectEditorLocalizationDictionary.ПодключитьDwgКакПланУровня, LocationImages.AttachPlan),
                    AttachPlanCommand),
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.СоздатьПомещение,
                    AsuProjectEditorLocalizationDictionary.НачертитьПомещениеНаПланеУровня,
                    LocationImages.Room), CreateRoomCommand),
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.АвтоматическиОпределитьПомещение,
                    AsuProjectEditorLocalizationDictionary.ОпределитьПомещениеНаПланеУровня, LocationImages.Room),
                    AddRoomCommand),
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.ПомещенияИзIfc,
                    AsuProjectEditorLocalizationDictionary.ЗагрузитьПомещенияИзIfc, LocationImages.Room),
                    importRooms),
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.МежэтажныйПереход,
                    AsuProjectEditorLocalizationDictionary.ПоставитьМежэтажныйПереходНаПланУровня,
                    LocationImages.FloorTransition), AddFloorTransitionCommand)));
        // Both placement buttons use the same enablement test, based on KeysToPlace.
        Place = new CommandDropDown(
            new BarLabel(AsuProjectEditorLocalizationDictionary.РазместитьНаПлане,
                AsuProjectEditorLocalizationDictionary.УказатьМестоНаПлане, "PlaceOnPlanIcon"),
            ImmutableArray.Create(
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.ПоТочкам,
                    AsuProjectEditorLocalizationDictionary.УказатьТочкуКаждого, "PlaceOnPlanIcon"), PlaceOnPlanCommand),
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.ВПомещении,
                    AsuProjectEditorLocalizationDictionary.УказатьПомещениеДляВсех, LocationImages.Room),
                    PlaceInRoomCommand)));
        // Ribbon order: Add, separator, Place, Show on plan, Unplace, separator, 3D model.
        Bar = ImmutableArray.Create<object>(
            Add,
            new BarSeparator(),
            Place,
            new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.ПоказатьНаПлане,
                AsuProjectEditorLocalizationDictionary.ОткрытьПланИПриблизить, "ShowOnPlanIcon"), ShowOnPlanCommand),
            new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.УбратьСПлана,
                AsuProjectEditorLocalizationDictionary.ВернутьВНеРасставлено, "UnplaceFromPlanIcon"), UnplaceCommand),
            new BarSeparator(),
            new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.Модель3D,
                AsuProjectEditorLocalizationDictionary.ПостроитьМодельЗдания, "BuildingModelIcon"), buildModel));
    }

    /// <summary>
    /// Элементы ленты вкладки «Здание и план»: меню «Добавить», меню «Разместить на плане», кнопки «Показать на
    /// плане», «Убрать с плана» и «Модель 3D».
    /// </summary>
    public ImmutableArray<object> Bar { get; }

    /// <summary>
    /// Выпадающее меню «Добавить» ленты: уровень, новый и существующий план, помещения, помещения из IFC и
    /// межэтажный переход.
    /// </summary>
    public CommandDropDown Add { get; }

    /// <summary>
    /// Выпадающее меню «Разместить на плане» ленты: по точкам или в помещении.
    /// </summary>
    public CommandDropDown Place { get; }

    /// <summary>
    /// Создание нового плана выделенного уровня.
    /// </summary>
    public ICommand CreatePlanCommand { get; }

    /// <summary>
    /// Подключение существующего плана к выделенному уровню.
    /// </summary>
    public ICommand AttachPlanCommand { get; }

    /// <summary>
    /// Создание помещения на плане выделенного уровня.
    /// </summary>
    public ICommand CreateRoomCommand { get; }

    /// <summary>
    /// Автоматическое определение помещения на плане выделенного уровня.
    /// </summary>
    public ICommand AddRoomCommand { get; }

    /// <summary>
    /// Установка межэтажного перехода на плане выделенного уровня.
    /// </summary>
    public ICommand AddFloorTransitionCommand { get; }

    /// <summary>
    /// Размещение выделенного оборудования на плане по точкам; доступна, когда есть что размещать.
    /// </summary>
    public ICommand PlaceOnPlanCommand { get; }

    /// <summary>
    /// Размещение выделенного оборудования в помещении плана; доступна, когда есть что размещать.
    /// </summary>
    public ICommand PlaceInRoomCommand { get; }

    /// <summary>
    /// Показ выделенного объекта на плане его уровня.
    /// </summary>
    public ICommand ShowOnPlanCommand { get; }

    /// <summary>
    /// Снятие выделенного оборудования с плана; доступна, когда есть что снимать.
    /// </summary>
    public ICommand UnplaceCommand { get; }

    /// <summary>
    /// Пункты контекстного меню дерева для выделенных строк.
    /// </summary>
    /// <param name="rows">Выделенные строки.</param>
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> rows)
    {
        // The order of additions sets the menu order: level, plan and room commands; placement;
        // show and unplace; move to a building; copy level.
        ImmutableArray<MenuEntry>.Builder entries = ImmutableArray.CreateBuilder<MenuEntry>();

        entries.AddRange(EditorCommand.EntriesFor(rows, _addLevel, _createPlan, _attachPlan, _openPlan, _unbindPlan,
            _createRoom, _addRoom, _importRooms, _addFloorTransition));
        // The placement entry is built by hand rather than through EditorCommand. It requires
        // every row to be a placed row with something to place, which is stricter than the ribbon
        // test that needs only one key.
        if (rows.All(row => row is IPlacedRow detail && !detail.ToPlace.IsEmpty))
        {
            entries.Add(PlaceEntry());
        }

        entries.AddRange(EditorCommand.EntriesFor(rows, _showOnPlan, _unplace));
        // When not every row can move, or no target would change anything, the list is empty and
        // the "Move to" entry is left out.
        ImmutableArray<TerritoryTarget> targets = TerritoryTargetsOf(rows);
        if (!targets.IsEmpty)
        {
            entries.Add(TerritoryEntry(rows, targets));
        }

        entries.AddRange(EditorCommand.EntriesFor(rows, _copyLevel));
        return entries.ToImmutable();
    }

    /// <summary>
    /// Добавление уровня: имя, отметка и высота запрашиваются в диалоге; здание берется из выделенной строки.
    /// </summary>
    public void AddLevel()
    {
        // The building is null when the selected row is not a placed row or has no
        // BuildingForLevel. Naming, elevation and the new level then all use levels.In(null) and
        // the null building.
        RowRef? building = (_selection.SelectedRow as IPlacedRow)?.BuildingForLevel;
        SpatialLevels levels = _model.Spatial.Levels;
        // The proposed name is derived from the levels already present in that building.
        string name = LevelNames.Next(levels.In(building));
        // The dialog is prefilled with the next free elevation in the building and a default
        // height of 3000.
        LevelChoice? level = _dialogs.AskLevel(AsuProjectEditorLocalizationDictionary.ДобавитьУровень, name,
            levels.NextElevationIn(building), 3000d);
        // A null choice means the user cancelled, and nothing is added.
        if (level is null)
        {
            return;
        }

        // The row of the newly added level is shown so that the user sees the result.
        _selection.Show(LocationRowKeys.Of(levels.Add(level.Name, level.Elevation, level.Height, building)));
    }

    /// <summary>
    /// Копирование выделенного уровня: имя, отметка и высота копии запрашиваются в диалоге.
    /// </summary>
    public void CopyLevel()
    {
        // The value is null when the selection is not a level row or has nothing to copy, which is
        // the same condition as the menu predicate.
        DbSpatialLevel? level = (_selection.SelectedRow as ILevelRow)?.LevelToCopy;
        if (level is null)
        {
            return;
        }

        SpatialLevels levels = _model.Spatial.Levels;
        // The building comes from the copied level itself, not from the selection, so the copy
        // stays beside the original.
        RowRef? building = RowRef.BuildingOf(level);
        string name = LevelNames.CopyOf(level, levels.In(building));
        // The dialog prefills the next free elevation and the original level's height, not the
        // 3000 default used by AddLevel.
        LevelChoice? choice = _dialogs.AskLevel(AsuProjectEditorLocalizationDictionary.КопироватьУровень, name,
            levels.NextElevationIn(building), level.Height);
        if (choice is null)
        {
            return;
        }

        _selection.Show(LocationRowKeys.Of(_model.Spatial.CopyLevel(level, choice.Name, choice.Elevation, choice.Height)));
    }

    /// <summary>
    /// Создание нового плана выделенного уровня.
    /// </summary>
    public void CreatePlan()
    {
        // With any other selection, for example when the ribbon command runs, the call does
        // nothing.
        if (_selection.SelectedRow is ILevelRow { LevelForPlans: { } level })
        {
            _plans.CreatePlan(level.DbId);
        }
    }

    /// <summary>
    /// Подключение существующих планов к выделенному уровню.
    /// </summary>
    public void AttachPlan()
    {
        if (_selection.SelectedRow is ILevelRow { LevelForPlans: { } level })
        {
            _plans.AttachPlans(level.DbId);
        }
    }

    /// <summary>
    /// Открытие выделенного листа плана.
    /// </summary>
    public void OpenPlan()
    {
        if (_selection.SelectedRow is IPlanSheetRow { PlanSheet: { } sheet })
        {
            // Plans are opened by their paper id, not by sheet name.
            _plans.OpenPlan(sheet.Plan.PaperId);
        }
    }

    /// <summary>
    /// Отвязка выделенного листа плана от уровня после подтверждения (<see cref="ILocationDialogs.Confirm"/>).
    /// </summary>
    public void UnbindPlan()
    {
        // The pattern also requires the sheet's plan to be bound to a level, whose name fills the
        // confirmation text. An unbound sheet, or a declined confirmation, ends the command.
        if (_selection.SelectedRow is not IPlanSheetRow { PlanSheet: { Plan.Level: { } level } sheet }
            || !_dialogs.Confirm(string.Format(
                AsuProjectEditorLocalizationDictionary.ОтвязатьЛист_0_1.GetLocalizedString(), sheet.Name, level.Name)))
        {
            return;
        }

        // Selection moves to the former level only when Attempt reports success.
        if (_model.Attempt(() => _model.Spatial.Plans.Unbind(sheet.Plan)))
        {
            _selection.Show(LocationRowKeys.Of(level));
        }
    }

    /// <summary>
    /// Создание помещений на плане выделенного уровня.
    /// </summary>
    public void CreateRoom()
    {
        // PlanForRooms may already have shown a warning or a choice dialog; null means there is no
        // plan or the user cancelled.
        if (PlanForRooms() is { } paper)
        {
            _plans.CreateRooms(paper);
        }
    }

    /// <summary>
    /// Автоматическое определение помещений на плане выделенного уровня.
    /// </summary>
    public void AddRoom()
    {
        if (PlanForRooms() is { } paper)
        {
            _plans.AddRooms(paper);
        }
    }

    /// <summary>
    /// Установка межэтажного перехода на плане выделенного уровня.
    /// </summary>
    public void AddFloorTransition()
    {
        // Both conditions must hold: a level row with LevelForTransitions, and a resolvable plan
        // for that level. PlanOf may warn or ask the user before returning null.
        if (!(_selection.SelectedRow is ILevelRow { LevelForTransitions: { } level } && PlanOf(level) is { } paper))
        {
            return;
        }

        _plans.AddFloorTransition(paper);
    }

    /// <summary>
    /// Загрузка помещений из IFC: после чтения файла в диалоге выбираются этажи для загрузки, затем показывается
    /// первый загруженный уровень, а при необходимости выводится предупреждение с отчетом.
    /// </summary>
    public void ImportRooms()
    {
        // A null result ends the command without any message.
        SourceBuilding? building = _documents.ReadIfcRooms();
        if (building is null)
        {
            return;
        }

        // A file that was read but holds no rooms gets a warning instead of the import dialog.
        if (!building.HasRooms)
        {
            _dialogs.ShowWarning(AsuProjectEditorLocalizationDictionary.ВIfcНетПомещений.GetLocalizedString());
            return;
        }

        // The question combines the model, the file contents and an optional target building taken
        // from the selected row.
        RoomImportQuestion question = RoomImportQuestion.Of(_model, building,
            (_selection.SelectedRow as IPlacedRow)?.BuildingForLevel);
        ImmutableArray<StoreyLoad> loads;
        // The loads are read only after the dialog is accepted. An accepted dialog with no storeys
        // to load is treated like a cancel.
        if (!(_dialogs.AskRoomImport(question) && !(loads = question.Loads()).IsEmpty))
        {
            return;
        }

        // The rooms are loaded into the building chosen in the question, which may differ from the
        // one selected in the tree.
        RoomImportResult result = new RoomImport(_model.Spatial).Run(building, question.Building.Building, loads);
        // The first level of the result is shown as the landing point of the import.
        _selection.Show(LocationRowKeys.Of(result.Levels[0]));
        // A null report means nothing needs reporting, so no warning is shown.
        if (RoomImportReport.Of(result) is { } warning)
        {
            _dialogs.ShowWarning(warning);
        }
    }

    /// <summary>
    /// Размещение выделенного оборудования по точкам на активном или выбранном плане.
    /// </summary>
    public void PlaceOnPlan()
    {
        // The keys are collected again at run time, because the menu entry does not pass them in.
        ImmutableArray<SpatialKey> placeables = KeysToPlace();
        // PlanToPlaceOn is called only when there is something to place, so no plan dialog or
        // warning appears for an empty selection.
        if (!placeables.IsEmpty && PlanToPlaceOn() is { } paper)
        {
            _plans.Place(placeables, paper);
        }
    }

    /// <summary>
    /// Размещение выделенного оборудования в помещении активного или выбранного плана.
    /// </summary>
    public void PlaceInRoom()
    {
        // This follows the same flow as PlaceOnPlan, but hands the keys to room placement instead
        // of point placement.
        ImmutableArray<SpatialKey> placeables = KeysToPlace();
        if (!placeables.IsEmpty && PlanToPlaceOn() is { } paper)
        {
            _plans.PlaceInRoom(placeables, paper);
        }
    }

    /// <summary>
    /// Показ выделенного объекта на плане его уровня.
    /// </summary>
    public void ShowOnPlan()
    {
        // The selection test repeats the menu predicate, so the action is a no-op when reached
        // with an unsuitable row.
        if (_selection.SelectedRow is IPlacedRow { PlanObject: { } key, Level: not null })
        {
            _plans.Show(key);
        }
    }

    /// <summary>
    /// Построение 3D-модели здания; если есть планы без этажа, сначала запрашивается подтверждение.
    /// </summary>
    public void BuildModel()
    {
        // If no sheet lacks a floor, the model is built at once. Otherwise the sheet names are
        // listed in a confirmation, and declining skips the build.
        ImmutableArray<string> sheets = _plans.SheetsWithoutFloor();
        if (sheets.IsEmpty
            || _dialogs.Confirm(string.Format(
                AsuProjectEditorLocalizationDictionary.ПланыБезЭтажа_0.GetLocalizedString(), NameList.Of(sheets))))
        {
            _plans.BuildModel();
        }
    }

    /// <summary>
    /// Снятие выделенного оборудования с плана; дерево перестраивается так, чтобы были видны снятые объекты.
    /// </summary>
    public void Unplace()
    {
        // The current selection keys are read before any unplacing. Rebuild then receives them
        // followed by the keys of the unplaced items.
        ImmutableArray<IProjectRow> selection = _selection.SelectedRows;
        List<TreeRowKey> removed = new();
        foreach (SpatialKey key in KeysToUnplace())
        {
            // A key adds a row key only when Unplace reports a change and the placeable still
            // exists in the model.
            if (_model.Spatial.Places.Unplace(key) && _model.Placeables.Find(key) is { } placeable)
            {
                removed.Add(LocationRowKeys.Of(placeable));
            }
        }

        // If nothing was actually unplaced, the tree is left untouched.
        if (removed.Count > 0)
        {
            _selection.Rebuild(selection.Select(row => row.Key).Concat(removed).ToImmutableArray());
        }
    }

    /// <summary>
    /// Здания, в которые можно переместить выделенные строки; пусто, если переместить можно не все строки.
    /// Вариант «Без здания» добавляется, если хоть одну строку можно вынести из здания.
    /// </summary>
    /// <param name="rows">Выделенные строки.</param>
    public ImmutableArray<TerritoryTarget> TerritoryTargetsOf(ImmutableArray<IItem> rows)
    {
        // An empty result from TerritoryMovesOf means at least one row cannot move, so no targets
        // are offered.
        ImmutableArray<ITerritoryMove> moves = TerritoryMovesOf(rows);
        if (moves.IsEmpty)
        {
            return ImmutableArray<TerritoryTarget>.Empty;
        }

        // A building is listed only if at least one row would change by moving there. For example,
        // two rows in A and one in B give both A and B, but if every row is already in A, then A
        // is not listed.
        IEnumerable<TerritoryTarget> kept = _model.Territories.Buildings()
            .Where(element => moves.Any(move => move.Changes(AsuSpatialKeys.Building(element))))
            .Select(element => new TerritoryTarget(element, _model.Systems.TitleOf(element)));
        // Changes(null) tests whether a row would change by leaving its building. If no row would,
        // the no-building option is omitted.
        if (!moves.Any(move => move.Changes(null)))
        {
            return kept.ToImmutableArray();
        }

        // The no-building option is placed first, ahead of the real buildings.
        return kept.Prepend(new TerritoryTarget(null, AsuProjectEditorLocalizationDictionary.БезЗдания.GetLocalizedString()))
            .ToImmutableArray();
    }

    /// <summary>
    /// Перемещение выделенных строк в выбранное здание.
    /// </summary>
    public void MoveToTerritory(ImmutableArray<IItem> rows, TerritoryTarget target)
    {
        Guard.ThrowIf.Argument.IsNull(target, nameof(target));
        // A target without a territory means moving the rows out of any building.
        MoveToTerritory(rows, target.Territory is { } building ? AsuSpatialKeys.Building(building) : null);
    }

    /// <summary>
    /// Можно ли перетащить строки на строку здания.
    /// </summary>
    /// <param name="rows">Переносимые строки.</param>
    /// <param name="target">Строка, на которую переносят.</param>
    internal static bool CanDropOn(ImmutableArray<IItem> rows, IItem target)
        => target is IBuildingRow { Territory: { } territory } && ChangesTerritory(rows, territory);

    /// <summary>
    /// Перетаскивание строк на строку здания: перемещает их в это здание.
    /// </summary>
    internal bool DropOn(ImmutableArray<IItem> rows, IItem target)
    {
        // This repeats the CanDropOn test. False tells the caller that the drop was not accepted
        // and nothing moved.
        if (!(target is IBuildingRow { Territory: { } territory } && ChangesTerritory(rows, territory)))
        {
            return false;
        }

        MoveToTerritory(rows, AsuSpatialKeys.Building(territory));
        return true;
    }

    /// <summary>
    /// True only for exactly one selected row that is a level row with LevelForPlans set.
    /// </summary>
    private static bool HoldPlans(ImmutableArray<IItem> rows)
        => rows.Length == 1 && rows[0] is ILevelRow { LevelForPlans: not null };

    /// <summary>
    /// True only for exactly one level row with LevelForRooms set.
    /// </summary>
    private static bool HoldRooms(ImmutableArray<IItem> rows)
        => rows.Length == 1 && rows[0] is ILevelRow { LevelForRooms: not null };

    /// <summary>
    /// True only for exactly one plan sheet row that carries a sheet.
    /// </summary>
    private static bool IsPlan(ImmutableArray<IItem> rows)
        => rows.Length == 1 && rows[0] is IPlanSheetRow { PlanSheet: not null };

    /// <summary>
    /// Меняет ли перемещение хотя бы одной строки ее здание на указанное.
    /// </summary>
    private static bool ChangesTerritory(ImmutableArray<IItem> rows, DbAsuSystemElement territory)
        => TerritoryMovesOf(rows).Any(move => move.Changes(AsuSpatialKeys.Building(territory)));

    /// <summary>
    /// Пункт меню «Разместить на плане» с вариантами «По точкам» (<see cref="PlaceOnPlan"/>) и «В помещении»
    /// (<see cref="PlaceInRoom"/>).
    /// </summary>
    private MenuEntry PlaceEntry()
    {
        // The drop-down is filled through its ContextMenuCommandCollection view. Its items call
        // PlaceOnPlan and PlaceInRoom, which read the selection at click time rather than the rows
        // MenuOf received.
        ContextMenuCommandItem dropDown = MenuItems.DropDown("_placeOnPlan",
            AsuProjectEditorLocalizationDictionary.РазместитьНаПлане, LocationImages.PlaceOnPlan);
        ((ContextMenuCommandCollection)dropDown).CommandItems.Add(MenuItems.Item("_placeByPoints",
            AsuProjectEditorLocalizationDictionary.ПоТочкам, LocationImages.PlaceOnPlan,
            _ => PlaceOnPlan()));
        ((ContextMenuCommandCollection)dropDown).CommandItems.Add(MenuItems.Item("_placeInRoom",
            AsuProjectEditorLocalizationDictionary.ВПомещении, LocationImages.Room, _ => PlaceInRoom()));
        // The entry is filed under the same Location group as the EditorCommand entries.
        return new MenuEntry(CommandGroup.Location, dropDown);
    }

    /// <summary>
    /// Пункт меню «Переместить в» со списком зданий.
    /// </summary>
    private MenuEntry TerritoryEntry(ImmutableArray<IItem> rows, ImmutableArray<TerritoryTarget> targets)
    {
        // Each item captures this menu's rows and its own target, so clicking moves exactly the
        // rows the menu was built for.
        ContextMenuCommandItem dropDown = MenuItems.DropDown("_moveToTerritory",
            AsuProjectEditorLocalizationDictionary.ПереместитьВ);
        ((ContextMenuCommandCollection)dropDown).CommandItems.AddRange(targets.Select(target =>
            MenuItems.Item("_moveToTerritoryTarget", MenuItems.Verbatim(target.Title),
                target.Image, _ => MoveToTerritory(rows, target))));
        return new MenuEntry(CommandGroup.Location, dropDown);
    }

    /// <summary>
    /// Keys are flattened across all selected placed rows. Other rows are ignored, and duplicate
    /// keys are not removed.
    /// </summary>
    private ImmutableArray<SpatialKey> KeysToPlace()
        => _selection.SelectedRows.OfType<IPlacedRow>().SelectMany(row => row.ToPlace).ToImmutableArray();

    /// <summary>
    /// This is the counterpart of KeysToPlace, using ToUnplace. It feeds both the Unplace action
    /// and the ribbon button's availability.
    /// </summary>
    private ImmutableArray<SpatialKey> KeysToUnplace()
        => _selection.SelectedRows.OfType<IPlacedRow>().SelectMany(row => row.ToUnplace).ToImmutableArray();

    private int? PlanToPlaceOn()
    {
        // An active plan sheet wins without asking, whatever level it belongs to.
        if (_plans.ActivePlanPaper is { } active)
        {
            return active;
        }

        // Without an active plan, the user picks from every plan of every level. ChoosePlan's
        // result, possibly null, is returned as is.
        ImmutableArray<(int Paper, string Label)> choices = PlanChoices();
        if (!choices.IsEmpty)
        {
            return _dialogs.ChoosePlan(choices);
        }

        // The warning and the null result come only when the project has no plans at all.
        _dialogs.ShowWarning(AsuProjectEditorLocalizationDictionary.НетПланов.GetLocalizedString());
        return null;
    }

    /// <summary>
    /// Null when the selection is not a level row with LevelForRooms; otherwise PlanOf resolves the
    /// plan.
    /// </summary>
    private int? PlanForRooms()
        => (_selection.SelectedRow as ILevelRow)?.LevelForRooms is { } level ? PlanOf(level) : null;

    private int? PlanOf(DbSpatialLevel level)
    {
        int? active = _plans.ActivePlanPaper;
        // The active plan is used only if it belongs to this level. For example, an active plan on
        // level 2 is ignored when level 1 is selected.
        if (active is { } paper && _model.Spatial.Plans.Of(level).Any(plan => plan.PaperId == paper))
        {
            return paper;
        }

        // Unlike PlanToPlaceOn, the candidates are limited to this level's plans.
        ImmutableArray<(int Paper, string Label)> candidates = PlanChoices(level);
        if (candidates.IsEmpty)
        {
            _dialogs.ShowWarning(AsuProjectEditorLocalizationDictionary.УУровняНетПлана.GetLocalizedString());
            return null;
        }

        // A single candidate is taken without asking. Two or more open the choice dialog, and no
        // candidates produce the warning above.
        return candidates.Length == 1 ? candidates[0].Paper : _dialogs.ChoosePlan(candidates);
    }

    /// <summary>
    /// Choices follow the InOrder sequence of levels, and within each level the order
    /// PlanSheet.AllOf yields.
    /// </summary>
    private ImmutableArray<(int Paper, string Label)> PlanChoices()
        => _model.Spatial.Levels.InOrder.SelectMany(level => PlanChoices(level)).ToImmutableArray();

    private ImmutableArray<(int Paper, string Label)> PlanChoices(DbSpatialLevel level)
    {
        // The format string is fetched once per level, and each label combines the level text with
        // the sheet name.
        string format = AsuProjectEditorLocalizationDictionary.ПланУровня_0_1.GetLocalizedString();
        return ImmutableArrayExtensions.Select(PlanSheet.AllOf(_model, _plans, level),
            sheet => (sheet.Plan.PaperId, string.Format(format, LevelText.Of(level), sheet.Name))).ToImmutableArray();
    }

    private void MoveToTerritory(ImmutableArray<IItem> rows, RowRef? territory)
    {
        ImmutableArray<ITerritoryMove> moves = TerritoryMovesOf(rows);
        // In the Aggregate, move.To runs before the || test, so every move executes even after one
        // succeeds. The result is true if any move changed something, and it is evaluated inside
        // Attempt.
        if (!moves.IsEmpty && _model.Attempt(() => moves.Aggregate(false, (moved, move) => move.To(territory) || moved)))
        {
            // The first project row among the moved rows is revealed, so the user can follow it
            // into its new building.
            _selection.Reveal(rows.OfType<IProjectRow>().First().Key);
        }
    }

    private static ImmutableArray<ITerritoryMove> TerritoryMovesOf(ImmutableArray<IItem> rows)
    {
        // Rows that are not ITerritoryMoveRow, or whose TerritoryMove is null, contribute nothing
        // here.
        ImmutableArray<ITerritoryMove> moves = rows.Select(row => (row as ITerritoryMoveRow)?.TerritoryMove)
            .OfType<ITerritoryMove>().ToImmutableArray();
        // All or nothing: with three rows and only two moves, the result is empty, so no move
        // offers, menu entries or drops apply.
        return moves.Length == rows.Length ? moves : ImmutableArray<ITerritoryMove>.Empty;
    }
}
