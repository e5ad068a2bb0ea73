using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Arrangement;
using Prisarix.ASU.ProjectEditor.Cabling;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Checks;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.ASU.ProjectEditor.Tables;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Platform.Localization;
using Prisarix.Scaffolding;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Composition;

/// <summary>
/// Редактор проекта АСУ: панели (вкладки подсистем), таблицы связных сигналов, схема размещения
/// и трасса кабелей — всё на общей истории правок.
/// </summary>
public sealed class AsuEditorProduct : Disposable, IEditorProduct
{
    private readonly AsuProjectModel _model;
    private readonly IProjectCables _cables;
    private readonly IProjectPlans _plans;
    private readonly RowServices _rowServices;
    private readonly NodeRowServices _nodeRowServices;
    private readonly CabinetRowServices _cabinetRowServices;
    private readonly Func<RowCable, CableFields> _cableFieldsOf;
    private readonly SignalRowFields _signalFields;
    private SignalRowFactory _signalRows = SignalRowFactory.None;

    private AsuEditorProduct(EditorWindowModel window, AsuEditorSources sources)
    {
        this.CommandsGuideTip = GuideTip.Of(AsuProjectEditorLocalizationDictionary.ВыпускДокументов, AsuProjectEditorLocalizationDictionary.ПодсказкаВыпускаДокументов);

        Templates = [TemplatesOf("Systems/SystemsTemplates"), TemplatesOf("Cabinets/CabinetsTemplates"),
            TemplatesOf("Tables/TablesTemplates"), TemplatesOf("Arrangement/ArrangementTemplates"),
            TemplatesOf("Checks/ChecksTemplates"), TemplatesOf("Cabling/CablesTemplates")];

        AsuProjectModel model = sources.Model;
        EditorDialogSet dialogs = sources.Dialogs;
        _model = model;
        _cables = sources.Cables;
        _plans = sources.Plans;
        this.Window = window;
        var common = new CommandServices(model, dialogs.Common, window);

        this.SystemCommands = new SystemCommands(common);
        this.NodeCommands = new NodeCommands(common, dialogs.Nodes);
        this.CableCommands = new CableCommands(common, dialogs.Cables, sources.Cables);
        // The lambda reads _signalRows on each call, not once here. Each BuildTrees replaces the
        // factory, and the commands always see the latest one. Before the first build they see
        // SignalRowFactory.None.
        this.SignalActionCommands = new SignalActionCommands(common, () => _signalRows);
        this.LocationCommands = new LocationCommands(common, dialogs.Location, sources.Plans, sources.Documents);
        var planCommands = new PlaceSignCommands(common, sources.Plans);
        this.SchemeCommands = new SchemeCommands(model, sources.Documents, window);
        this.ModelUpdateCommands = new ModelUpdateCommands(model, window, sources.Cables);

        this.PartFilter = new PartFilter(model, window);
        this.Tables = new TablesPanel();
        this.Arrangement = new ArrangementPanel(common, dialogs.Arrangement, sources.Viewers);
        this.CablesPanel = new CablesPanel(model, sources.Cables, sources.Plans);

        // The tabs take Tables, Arrangement and the command sets, so those must be created first.
        this.Systems = new SystemsTab([SystemCommands, NodeCommands], Tables);
        this.Cabinets = new CabinetsTab(new CabinetCommandServices(common, dialogs.Cabinets, CableCommands), Tables, Arrangement);
        this.Location = new LocationTab(LocationCommands, Tables);
        this.Cables = new CablesTab(CableCommands, CablesPanel);

        this.Tabs = [Systems, Cabinets, Location, Cables];
        this.Panels = [Tables, Arrangement, CablesPanel];
        this.CommandSets = [SchemeCommands, ModelUpdateCommands];

        // The menu must exist before _rowServices, which takes it. It gathers commands from tabs
        // already built above, such as Cabinets.CabinetCommands and Arrangement.Commands.
        this.Menu = new CommandMenu(
            [SystemCommands, NodeCommands, Cabinets.CabinetCommands, Cabinets.ConnectionCommands, SignalActionCommands,
                CableCommands, Arrangement.Commands, LocationCommands, planCommands, SchemeCommands, window.DeleteCommands],
            sources.MenuCommands);

        _rowServices = new RowServices(model, dialogs.Common, this.Menu);
        _nodeRowServices = new NodeRowServices(_rowServices, dialogs.Cables);
        _cabinetRowServices = new CabinetRowServices(_rowServices, dialogs.Cabinets, dialogs.Cables);
        // One function is shared by the signal row factory and the cable row factory, so cable
        // fields are built the same way in both.
        _cableFieldsOf = CableFields.For(model.Cables, dialogs.Cables, sources.Cables);
        _signalFields = new SignalRowFields(model.SignalTexts.TextOf, model.SignalTexts.SetText,
            new SignalActionFields(model.SignalActions, dialogs.Signals));

        this.Reconciliation = new IoTableReconciliation(dialogs.Reconciliation, sources.Documents);
        this.Checks = new EditorChecks(AsuChecks.Groups, sources.CheckSettings, [Reconciliation]);
    }

    /// <summary>Содержимое редактируемого проекта изменилось.</summary>
    public event EventHandler? Changed;

    /// <summary>Шелл окна: история, меню и команды окна.</summary>
    public EditorWindowModel Window { get; }

    public string Title => AsuProjectEditorLocalizationDictionary.РедакторПроектаАСУ.GetLocalizedString();

    public ImmutableArray<IEditorTab> Tabs { get; }

    public ImmutableArray<IEditorPanel> Panels { get; }

    public ImmutableArray<ICommandSet> CommandSets { get; }

    public GuideTip CommandsGuideTip { get; }

    /// <summary>Панель части чертежа внутри вкладки «Система».</summary>
    public object TreeHeader => PartFilter;

    public ImmutableArray<Uri> Templates { get; }

    /// <summary>Результаты проверки проекта.</summary>
    public EditorChecks Checks { get; }

    /// <summary>Таблицы УПС (бумага): сверка ведомости ввода-вывода с намерениями кабинетов.</summary>
    public IoTableReconciliation Reconciliation { get; }

    /// <summary>Вкладка редактирования состава, реквизитов и сигналов систем.</summary>
    public SystemsTab Systems { get; }

    /// <summary>Вкладка редактирования состава, реквизитов и соединений кабинетов.</summary>
    public CabinetsTab Cabinets { get; }

    /// <summary>Вкладка редактирования размещения узлов и кабинетов на планах.</summary>
    public LocationTab Location { get; }

    /// <summary>Вкладка редактирования прокладки кабельных линий по помещениям и конструктивам.</summary>
    public CablesTab Cables { get; }

    /// <summary>Панель выбора чертежа и его частей внутри вкладки «Система».</summary>
    public PartFilter PartFilter { get; }

    /// <summary>Таблицы связных сигналов.</summary>
    public TablesPanel Tables { get; }

    /// <summary>Схема размещения.</summary>
    public ArrangementPanel Arrangement { get; }

    /// <summary>Трасса кабелей.</summary>
    public CablesPanel CablesPanel { get; }

    public CommandMenu Menu { get; }

    public SystemCommands SystemCommands { get; }

    public NodeCommands NodeCommands { get; }

    public CableCommands CableCommands { get; }

    public SignalActionCommands SignalActionCommands { get; }

    public LocationCommands LocationCommands { get; }

    public SchemeCommands SchemeCommands { get; }

    public ModelUpdateCommands ModelUpdateCommands { get; }

    /// <summary>
    /// Редактор работает над проектом <paramref name="sources"/> — данными раскрытого проекта и диалогами
    /// редактирования: с их открытия правятся эти же данные, открытый проект подхватывает правки на месте.
    /// </summary>
    public static AsuEditorProduct Open(AsuEditorSources sources)
    {
        Guard.ThrowIf.Argument.IsNull(sources, nameof(sources));
        // The window creates the product through this factory and passes itself in. So the product
        // exists only after the window is built, and the cast below depends on that factory.
        var window = new EditorWindowModel(sources.Model.History, sources.Dialogs.Common, w => new AsuEditorProduct(w, sources));
        var product = (AsuEditorProduct)window.Product;
        // Subscriptions start only after construction finishes. FreeManagedResources removes them
        // when the product is disposed.
        product.Watch();
        if (sources.GuideMemory is { } guideMemory)
        {
            window.Guide.ShowFirstTime(guideMemory);
        }
        return product;
    }

    /// <summary>Пересобирает деревья по текущему составу проекта и возвращает поиск недостатков проекта.</summary>
    public IFaultFinder Rebuild()
    {
        // One layout serves both the trees and the checks, so faults refer to the same cabinet
        // arrangement the trees show.
        CabinetLayout layout = _model.Cabinets.Layout();
        BuildTrees(layout);
        return AsuChecks.Over(new CheckedProject(_model, layout, _cables.Routes), Reconciliation);
    }

    /// <summary>Пересобирает все дерева по текущему составу и выбранному чертежу, не производя проверки.</summary>
    public void RebuildTrees() => BuildTrees(_model.Cabinets.Layout());

    /// <summary>
    /// Путь позиций от корня проекта к <paramref name="rows"/>, подписанный номерами элементов
    /// и дополненный предками выбранной части чертежа.
    /// </summary>
    public SelectionPath PathOf(ImmutableArray<IItem> rows) =>
        global::Prisarix.ASU.ProjectEditor.Shell.SelectionPath.Of(rows, NumberOf, ElementsAbovePart(rows));

    /// <summary>Выполняет правку <paramref name="edit"/> над моделью проекта через окно; возвращает факт изменения.</summary>
    public bool RunFromOutside(Func<AsuProjectModel, bool> edit)
    {
        Guard.ThrowIf.Argument.IsNull(edit, nameof(edit));
        // The edit runs through the window, so it goes into the shared history. Its result says
        // whether anything changed.
        return Window.RunFromOutside(() => edit(_model));
    }

    /// <summary>Выполняет конфигурирование <paramref name="window"/> с последующим обновлением редактора на случай правки извне.</summary>
    public void RunWindow(Action<AsuProjectModel> window)
    {
        Guard.ThrowIf.Argument.IsNull(window, nameof(window));
        // The model is changed directly, not through the window. The refresh afterwards brings the
        // editor up to date.
        window(_model);
        Window.RefreshAfterEdit();
    }

    bool IEditorProduct.ShowWhole() => PartFilter.ShowWhole();

    /// <summary>Показывает строку <paramref name="row"/> через панель части чертежа.</summary>
    bool IEditorProduct.Bring(IItem row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        return PartFilter.Bring(row);
    }

    /// <summary>
    /// Недостаток сети кабелей показывается в трассе кабелей по его идентификатору;
    /// прочие недостатки здесь не показываются.
    /// </summary>
    bool IEditorProduct.ShowOutside(ProjectFault fault)
    {
        Guard.ThrowIf.Argument.IsNull(fault, nameof(fault));
        // Only a net fault found outside the tree is shown here, by its id. The false result tells
        // the caller it was not shown.
        if (fault.Outside is not NetFault fault1)
        {
            return false;
        }
        _cables.ShowFault(fault1.Id);
        return true;
    }

    /// <summary>
    /// A drop handled by the location or system commands ends here. Otherwise both the cabinet and
    /// the connection commands get the same rows and target, and either may act. The whole drop
    /// runs inside CableCommands.AskCablesOf.
    /// </summary>
    void IEditorProduct.Drop(ImmutableArray<IItem> rows, IItem target) => CableCommands.AskCablesOf(() =>
    {
        if (LocationCommands.DropOn(rows, target) || SystemCommands.DropOn(rows, target))
        {
            return;
        }
        Cabinets.CabinetCommands.DropOn(rows, target);
        Cabinets.ConnectionCommands.DropOn(rows, target);
    });

    /// <summary>
    /// Must accept the same drops that Drop handles, checked in the same order: location, systems,
    /// cabinets, connections.
    /// </summary>
    bool IEditorProduct.CanDrop(ImmutableArray<IItem> rows, IItem target) =>
        LocationCommands.CanDropOn(rows, target) || SystemCommands.CanDropOn(rows, target) ||
        CabinetCommands.CanDropOn(rows, target) || Cabinets.ConnectionCommands.CanDropOn(rows, target);

    protected override void FreeManagedResources()
    {
        _model.Changed -= OnProjectChanged;
        _cables.Changed -= OnProjectChanged;
    }

    /// <summary>Редактор следит за проектом и его кабелями: их изменения поднимают <see cref="Changed"/>.</summary>
    private void Watch()
    {
        _model.Changed += OnProjectChanged;
        _cables.Changed += OnProjectChanged;
    }

    /// <summary>
    /// Model and cable changes are passed on with the product as sender and empty arguments.
    /// </summary>
    private void OnProjectChanged(object? e, EventArgs _) => Changed?.Invoke(this, EventArgs.Empty);

    private void BuildTrees(CabinetLayout layout)
    {
        // The selected drawing part is read once, so all four trees are built for the same part.
        var part = PartFilter.Read();
        // A new signal row factory on every build, taken from the current layout. devices and the
        // tables panel use its Controllers, so it must be built first.
        _signalRows = new SignalRowFactory(CabinetSignalControllers.Of(layout), _signalFields, _cableFieldsOf);
        var devices = new NodeDeviceRowFactory(_model.TableTitleOf, _signalRows.Controllers);
        var cables = new CableRowFactory(_cables.Routes, _cableFieldsOf);

        this.Tables.Use(_signalRows, devices);
        this.CablesPanel.Use(cables);

        this.Systems.Show(SystemTreeRows.Of(_nodeRowServices, part, devices));
        this.Cabinets.Show(CabinetTreeRows.Of(layout, part, _cabinetRowServices, _signalRows));
        this.Location.Show(LocationTreeRows.Of(_rowServices, _plans, part));
        this.Cables.Show(CableTreeRows.Of(_model.Cables.Lines(layout), part, _model.Systems, new CableTreeServices(Menu, cables)));
    }

    /// <summary>Номер элемента проекта строки, который и есть или принадлежит элементу или своему кабинету выбранного чертежа.</summary>
    private string NumberOf(IItem row)
    {
        // An element row gives its container. A cabinet row gives its cabinet's element. Any other
        // row, or a null result, gives an empty number.
        var element = (row as IElementRow)?.Container ?? (row as ICabinetRow)?.Cabinet?.Element;
        return element is null ? string.Empty : _model.Systems.FullNumber(element);
    }

    /// <summary>Предки выбранной части чертежа от корня, если выбор лежит в дереве систем.</summary>
    private ImmutableArray<IItem> ElementsAbovePart(ImmutableArray<IItem> rows)
    {
        // Returns empty when no part with an element is selected, when rows is empty, or when the
        // first row's root is not in the systems tree. Only the first row is checked.
        if (PartFilter.Part.Element is not { } part || rows.FirstOrDefault() is not {} first ||
            !Systems.Roots.Contains(first.Root()))
        {
            return [];
        }
        var parents = ImmutableArray.CreateBuilder<IItem>();
        // Starts from the parent, so the selected part itself is not included. The walk goes up to
        // the top, and the list is then reversed to run from the root.
        for (var element = _model.Systems.ParentOf(part); element is not null; element = _model.Systems.ParentOf(element))
        {
            parents.Add(new SystemElementTreeItem(element, _rowServices));
        }
        parents.Reverse();
        return parents.ToImmutable();
    }

    /// <summary>
    /// For example, "Systems/SystemsTemplates" becomes
    /// "/Prisarix.ASU.ProjectEditor;component/Systems/SystemsTemplates.xaml", a relative pack path
    /// inside this assembly.
    /// </summary>
    private static Uri TemplatesOf(string path) => new("/Prisarix.ASU.ProjectEditor;component/" + path + ".xaml", UriKind.Relative);
}
