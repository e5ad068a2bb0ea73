/*
 * Manages the UGO base for a CAD session: it keeps the type-filtered list of UGO data and its
 * catalog, adds and removes base files, opens selection and property dialogs, and swaps the UGO
 * block assigned to drawing elements. The data comes from IWoUgoManager. ReloadUgoBase filters it
 * by known element types into UgoList, CatalogList and the shared UgoRepository tree, then raises
 * OnUgoReloaded. Every selection overload builds an UgoBaseWindow through CreateForm, over either
 * the shared repository or a per-call repository filtered by element type, and SaveSelected
 * records the chosen category and item for the next window. ReloadUgo and ChangeUgoForElementGroup
 * re-point element wrappers and then re-check the affected graph nodes.
 */
using JetBrains.Annotations;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Prisarix.Acad.UgoBase;

/// <summary>
/// Компонент работы с УГО
/// </summary>
[Component]
public sealed class UgoBaseComponent : CwComponent, IUgoBaseComponent
{
    /// <summary>
    /// Tree of UGO items used by selection windows, sort tables and remembered selections; it is
    /// created in the constructor and replaced by a fresh instance on each Activate.
    /// </summary>
    private UgoRepository _ugoRepository;

    #region Абстрактный редактор УГО

    /// <summary>
    /// Selects which properties form GetNewForm creates. Modal and Titled share Standart's value,
    /// so they produce the same form. NewForm takes the implicit value 2 and UgoBaseDockableEditor
    /// is fixed at 3, and GetNewForm throws for both.
    /// </summary>
    public enum UgoEditorFormView
    {
        Standart,
        StandartWithFilter,

        // Members the callers name beyond the ones above.
        NewForm,
        UgoBaseDockableEditor = 3,

        /// <summary>
        /// The heating add-in's name of the standard modal properties dialog.
        /// </summary>
        Modal = Standart,

        /// <summary>
        /// The OPS add-in's name of the standard properties dialog, which shows the symbol's title.
        /// </summary>
        Titled = Standart
    }

    /// <summary>
    /// SetUgoProperties assigns UgoData before showing the form and reads it back after OK, so an
    /// implementation must return the edited data from its getter.
    /// </summary>
    public abstract class EditorUgoForm : Form
    {
        public abstract WoUgoData UgoData
        {
            set;
            get;
        }
    }

    #endregion

    #region Окружение

    private readonly IUgoTypes _ugoTypes;
    private readonly IWoUgoManager _woUgoManager;
    private readonly IScaledSelectionService _scaledSelectionService;
    private readonly IWoFactory _woFactory;
    private readonly IAcadWoLinker _cadWoLinker;
    private readonly IEngProjectService _engProjectService;
    private readonly IWoHLGraphIterator _woHLGraphIterator;
    private readonly IUgoDataBankComponent _ugoDataBank;
    private readonly IDatabaseProxyComponent _databaseProxyComponent;
    private readonly IDirectories _directories;
    private readonly IDialogStack _dialogStack;
    private readonly IMessageBox _messageBox;
    private readonly IAcadNetFactory _netFactory;
    private readonly ICwCadSelectionManager _cwCadSelectionManager;
    private readonly IWoBankCollection _bankCollection;

    #endregion

    #region Свойства

    /// <summary>
    /// Starts as an empty array, so it is never null. Only ReloadUgoBase replaces it, with the UGOs
    /// whose element type is untyped or known to IUgoTypes.
    /// </summary>
    public WoUgoData[] UgoList
    {
        get;
        private set;
    } = Array.Empty<WoUgoData>();

    #endregion

    #region Конструктор

    /// <summary>
    /// The repository and catalog list are created here, so neither is null even before Activate
    /// runs.
    /// </summary>
    public UgoBaseComponent(
        IUgoTypes ugoTypes,
        IWoUgoManager woUgoManager,
        IWoFactory woFactory,
        IScaledSelectionService scaledSelectionService,
        IAcadWoLinker cadWoLinker,
        IEngProjectService engProjectService,
        IWoHLGraphIterator woHLGraphIterator,
        IUgoDataBankComponent ugoDataBank,
        IDatabaseProxyComponent databaseProxyComponent,
        IDirectories directories,
        IDialogStack dialogStack,
        IMessageBox messageBox,
        IAcadNetFactory netFactory,
        ICwCadSelectionManager cwCadSelectionManager,
        IWoBankCollection bankCollection)
    {
        Guard.ThrowIf.Argument.IsNull(bankCollection, nameof(bankCollection));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
        Guard.ThrowIf.Argument.IsNull(ugoDataBank, nameof(ugoDataBank));
        Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
        Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
        Guard.ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));
        Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
        Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
        Guard.ThrowIf.Argument.IsNull(woFactory, nameof(woFactory));
        Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
        Guard.ThrowIf.Argument.IsNull(cadWoLinker, nameof(cadWoLinker));
        _ugoTypes = ugoTypes;
        _woUgoManager = woUgoManager;
        _woFactory = woFactory;
        _scaledSelectionService = scaledSelectionService;
        _cadWoLinker = cadWoLinker;
        _engProjectService = engProjectService;
        _woHLGraphIterator = woHLGraphIterator;
        _ugoDataBank = ugoDataBank;
        _databaseProxyComponent = databaseProxyComponent;
        _directories = directories;
        _dialogStack = dialogStack;
        _messageBox = messageBox;
        _netFactory = netFactory;
        _cwCadSelectionManager = cwCadSelectionManager;
        _bankCollection = bankCollection;
        _ugoRepository = new UgoRepository(this, _ugoDataBank, _ugoTypes, _databaseProxyComponent, _directories);
        CatalogList = new UgoCatalogList();
    }

    #endregion

    #region Управление УГО

    /// <summary>
    /// Loads the catalog from the manager's current list without reloading the base and without the
    /// type filter that ReloadUgoBase applies, then replaces the shared repository. Setting
    /// UgoEditorType also runs this method.
    /// </summary>
    public override void Activate()
    {
        _woUgoManager.GetUgoList(out var ugos);
        CatalogList.LoadCatalog(ugos);
        _ugoRepository = new UgoRepository(this, _ugoDataBank, _ugoTypes, _databaseProxyComponent, _directories);
    }

    /// <summary>
    /// Список каталогов УГО
    /// </summary>
    public UgoCatalogList CatalogList
    {
        get;
    }

    /// <summary>
    /// Добавить файл УГО-Базы (*.D4Ugo)
    /// </summary>
    /// <param name="fileName">Полное имя файла</param>
    public bool AddUgoFile(string fileName)
    {
        // The duplicate check uses exact, case-sensitive string equality. A match shows a message
        // and returns false without touching the base.
        _woUgoManager.GetUgoFiles(out var files);
        if (files.Any(file => file == fileName))
        {
            _messageBox.Show(
                string.Format(LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary._0_ФайлУжеИспользуетсяВУГОБазе), fileName));
            return false;
        }

        // A file the project service cannot open shows the corruption error and returns false.
        // Otherwise the result is true only when the manager reports ERR_OK. Unlike RemUgoFile, no
        // reload happens here, so UgoList and CatalogList keep their old contents until
        // ReloadUgoBase runs.
        if (_engProjectService.CheckCanOpenFile(fileName))
            return _woUgoManager.AddUgoFile(fileName) == ErrCode.ERR_OK;
        _messageBox.Show(LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ФайлУгоБазыПоврежден),
            LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ОшибкаЗагрузкиФайлаУгоБазы), MessageBoxButton.OK,
            MessageBoxImage.Error);
        return false;
    }

    /// <summary>
    /// Удалить файл УГО-Базы (*.D4Ugo) из текущей уго-базы
    /// </summary>
    public void RemUgoFile(string fileName)
    {
        // Removal is followed by a full reload, so UgoList, the catalog and the repository tree
        // drop the file's symbols and subscribers are notified.
        _woUgoManager.RemUgoFile(fileName);
        ReloadUgoBase();
    }

    /// <summary>
    /// Обновить список УГО
    /// </summary>
    public void ReloadUgoBase()
    {
        // The native base is reloaded first so that GetUgoList returns its current contents; a
        // null list throws.
        _woUgoManager.ReloadUgoBase();
        _woUgoManager.GetUgoList(out var ugos);
        Guard.ThrowIf.Variable.IsNull(ugos, nameof(ugos));
        var filteredUgoList = new List<WoUgoData>();
        // A UGO whose UgoElemTypeId is zero or negative is kept as untyped. A positive id is kept
        // only if IUgoTypes knows it; for example, id 7 is dropped when ContainsTypeId(7) is
        // false.
        foreach (var ugo in ugos)
            if (ugo.UgoElemTypeId <= 0 || _ugoTypes.ContainsTypeId(ugo.UgoElemTypeId))
                filteredUgoList.Add(ugo);
        // UgoList is assigned before the catalog and tree are rebuilt, and the event is raised
        // last, so OnUgoReloaded handlers see the new state.
        UgoList = filteredUgoList.ToArray();
        CatalogList.LoadCatalog(UgoList);
        _ugoRepository.RegenTree();
        OnUgoReloaded?.Invoke();
    }

    public void SetPlugPoint()
    {
        _woUgoManager.SetPlugPoint();
    }

    /// <summary>
    /// Установить свойства для УГО
    /// </summary>
    public void SetUgoProperties()
    {
        // SelectBlock returns the picked block and also fills selectedBlock by reference. The UGO
        // data is read and written through the returned block's handle, while the final refresh
        // uses the selectedBlock handle.
        GlobalId selectedBlock = default;
        var block = _scaledSelectionService.SelectBlock("\n" + LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.УкажитеБлокУГО), ref selectedBlock);
        // Cancelling the pick leaves everything untouched.
        if (block.IsNull) return;
        var ugoId = _woFactory.GetIdByHandle(block.handle);
        WoUgoData ugoData = default;
        _woUgoManager.GetBlockUgoData(ugoId, out ugoData);
        // GetNewForm throws for editor types other than Standart and StandartWithFilter (and their
        // aliases). The form is disposed when the method exits.
        using var frm = GetNewForm();
        frm.UgoData = ugoData;
        // Data is written back and the reference refreshed only when the dialog returns OK.
        if (frm.ShowDialogOnOwner(_dialogStack) != System.Windows.Forms.DialogResult.OK) return;
        _woUgoManager.SetBlockUgoData(ugoId, frm.UgoData);
        var wo = _woFactory.GetIdByHandle(selectedBlock.handle);
        _cwCadSelectionManager.RefreshBlockReference(wo);
    }

    /// <summary>
    /// Окно выбора УГО из базы
    /// </summary>
    public bool ShowUgoBase(out WoUgoData ugoData, bool isShowDbAgent)
    {
        // Uses the shared repository, so UGOs of every type are offered; isShowDbAgent switches
        // the window to the database filter.
        var form = CreateForm(isShowDbAgent ? UgoBaseWindow.UgoWindowFilterType.FromDB : UgoBaseWindow.UgoWindowFilterType.None);
        form.ShowDialogOnOwner(_dialogStack);
        // On every false return the out value is a fresh, empty WoUgoData.
        ugoData = new WoUgoData();
        if (form.DialogResult == false) return false;
        // SaveSelected runs on any close that is not a cancel, even with no item selected, so the
        // category path is still remembered.
        SaveSelected(form);
        if (form.SelectedItem == null) return false;
        ugoData = form.SelectedItem.Data;
        return true;
    }

    /// <summary>
    /// The parameter named form is a repository; when it is null the shared one is used. The window
    /// opens at the category path last stored by SaveSelected, which stays null until some window
    /// has closed without a cancel.
    /// </summary>
    private UgoBaseWindow CreateForm(UgoBaseWindow.UgoWindowFilterType filterType, UgoRepository? form = null)
    {
        var window = new UgoBaseWindow();
        window.InitUgoBaseWnd(form ?? _ugoRepository, filterType);
        window.SetLastSelected(_lastSelectedPath);
        return window;
    }


    /// <summary>
    /// Окно выбора УГО из базы с заданым типом элемента, без агента БД; при одном варианте он выбирается сразу.
    /// </summary>
    public bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId) => ShowUgoBase(out ugoData, ugoTypeId, false);

    /// <summary>
    /// Окно выбора УГО из базы
    /// </summary>
    /// <param name="autoSelect">При наличии одного варианта осуществлять автовыбор</param>
    public bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, bool isShowDbAgent, bool autoSelect = true)
    {
        ugoData = new WoUgoData();

        // A per-call repository limited to ugoTypeId decides whether a window is needed at all.
        var repository = new UgoRepository(this, _ugoDataBank, _ugoTypes, _databaseProxyComponent, _directories, ugoTypeId);
        // The window opens when more than one item matches or when autoSelect is off. With
        // autoSelect on and zero or one match, no window is shown: one match is returned directly,
        // and none returns false when GetFirstOrDefaultUgoItemData yields null. The auto path
        // skips SaveSelected, so the remembered selection does not change.
        if (repository.FilteredUgoItemDataCount > 1 || !autoSelect)
        {
            var form = CreateForm(isShowDbAgent ? UgoBaseWindow.UgoWindowFilterType.FromDB : UgoBaseWindow.UgoWindowFilterType.None, repository);
            form.ShowDialogOnOwner(_dialogStack);
            if (form.DialogResult == false) return false;
            SaveSelected(form);
            if (form.SelectedItem == null) return false;
            ugoData = form.SelectedItem.Data;
            return true;
        }
        else
        {
            var itemData = repository.GetFirstOrDefaultUgoItemData();
            if (itemData == null)
            {
                return false;
            }

            ugoData = itemData.Data;
            return true;
        }
    }

    /// <summary>
    /// Stores the window's category path for the next CreateForm. It also passes the selected item
    /// to the shared repository, even when the window was built over a filtered per-call
    /// repository.
    /// </summary>
    private void SaveSelected(UgoBaseWindow window)
    {
        _lastSelectedPath = window.GetSelectedCategory();
        var item = window.SelectedItem;
        if (item == null)
        {
            return;
        }

        _ugoRepository.SaveLastSelected(item);
    }

    /// <summary>
    /// Окно выбора УГО из базы с заданым типом элемента и определенным заголовком окна
    /// </summary>
    public bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, string formTitle)
    {
        // Always shows the window, over a repository limited to ugoTypeId, with no auto-select and
        // no database filter; apart from that, only the title differs from the other overloads.
        ugoData = new WoUgoData();
        var form = CreateForm(UgoBaseWindow.UgoWindowFilterType.None,
            new UgoRepository(this, _ugoDataBank, _ugoTypes, _databaseProxyComponent, _directories, ugoTypeId));
        form.Title = formTitle;
        form.ShowDialogOnOwner(_dialogStack);
        if (form.DialogResult == false) return false;
        SaveSelected(form);
        if (form.SelectedItem != null)
        {
            ugoData = form.SelectedItem.Data;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Окно выбора УГО из базы
    /// </summary>
    /// <param name="isBackable">возможность кэшировать УГО</param>
    /// <param name="autoSelect">При наличии одного варианта осуществлять автовыбор</param>
    public bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, int dbId, bool isBackable, bool autoSelect)
    {
        // Same flow as the autoSelect overload above, except that the window always uses the
        // database filter and receives isBackable.
        ugoData = new WoUgoData();
        var repository = new UgoRepository(this, _ugoDataBank, _ugoTypes, _databaseProxyComponent, _directories, ugoTypeId);
        if (repository.FilteredUgoItemDataCount > 1 || !autoSelect)
        {
            var form = CreateForm(UgoBaseWindow.UgoWindowFilterType.FromDB, repository);
            form.IsBackable = isBackable;
            form.ShowDialogOnOwner(_dialogStack);
            if (form.DialogResult == false) return false;
            SaveSelected(form);
            if (form.SelectedItem == null) return false;
            ugoData = form.SelectedItem.Data;

            return true;
        }

        var itemData = repository.GetFirstOrDefaultUgoItemData();
        if (itemData == null)
        {
            return false;
        }

        ugoData = itemData.Data;
        return true;
    }


    /// <summary>
    /// Without <paramref name="isBackable"/> the window offers no way back.
    /// </summary>
    public bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, Type dbType, int dbId, bool isBackable = false)
    {
        // Always shows the database-filtered window, over a repository narrowed by element type,
        // database type and id.
        ugoData = new WoUgoData();

        var form = CreateForm(UgoBaseWindow.UgoWindowFilterType.FromDB,
            new UgoRepository(this, _ugoDataBank, _ugoTypes, _databaseProxyComponent, _directories, ugoTypeId, dbType, dbId));
        form.IsBackable = isBackable;
        form.ShowDialogOnOwner(_dialogStack);
        if (form.DialogResult == false) return false;
        SaveSelected(form);
        if (form.SelectedItem == null) return false;
        ugoData = form.SelectedItem.Data;

        return true;
    }

    #endregion

    #region Реализация интерфейса IUgoBaseComponent

    /// <summary>
    /// Raised at the end of ReloadUgoBase, after UgoList, the catalog and the tree have been
    /// rebuilt.
    /// </summary>
    public event Action? OnUgoReloaded;

    /// <summary>
    /// Returns the chosen UGO name. It returns an empty string on cancel, when nothing is selected,
    /// when GetUgoId cannot resolve the name to a block, or on any exception, which is logged and
    /// swallowed.
    /// </summary>
    public string SelectUgoView()
    {
        try
        {
            var form = CreateForm(UgoBaseWindow.UgoWindowFilterType.None);
            form.ShowDialogOnOwner(_dialogStack);
            if (form.DialogResult == false)
                return string.Empty;
            SaveSelected(form);
            if (form.SelectedItem == null) return string.Empty;
            var ugoData = form.SelectedItem.Data;
            ObjectId ugoId = default;
            // The name is returned only when the file and name pair resolves to an existing UGO
            // block id.
            _woUgoManager.GetUgoId(out ugoId, ugoData.FileName, ugoData.UgoName);
            if (ugoId.IsNull)
                return string.Empty;
            return ugoData.UgoName;
        }
        catch (Exception ex)
        {
            ExceptionLogger.Log(ex);
        }

        return string.Empty;
    }

    #endregion

    #region Перезагрузка блоков

    /// <summary>
    /// Does nothing unless the current page belongs to the project.
    /// </summary>
    public void ReloadUgo(IEnumerable<WoUgoData> ugoDataCollection)
    {
        if (!_engProjectService.isCurrentPageInProject()) return;
        // Paper objects are opened through a new net, and only those that are IAcadNode are kept
        // as candidates.
        var net = _netFactory.NewNet();
        _bankCollection.GetCurrentPaperObjects(out var paperObjects);
        var nodes = paperObjects.Select(net.OpenObject).OfType<IAcadNode>().ToList();
        // The manager returns block ids and names as parallel arrays; on any error nothing is
        // reloaded.
        if (_woUgoManager.GetAllBlockList(out var ids, out var names) != ErrCode.ERR_OK)
            return;
        // TryAdd keeps the first id for a repeated name, so later duplicates are ignored.
        var namesDict = new Dictionary<string, ObjectId>();
        for (var i = 0; i < names.Length; i++)
            namesDict.TryAdd(names[i], ids[i]);
        // A UGO is reloaded from its file only when its block exists and at least one node on the
        // page uses it. Those nodes are then re-pointed by ChangeUgoForElementGroup, which applies
        // its own type check.
        foreach (var ugoData in ugoDataCollection)
            if (namesDict.TryGetValue(ugoData.UgoName, out var ugoId))
            {
                var acadNodes = GetObjects(ugoId, nodes);
                if (acadNodes.Count != 0)
                {
                    _woUgoManager.ReloadUgo(ugoData.FileName, ugoData.UgoName);
                    ChangeUgoForElementGroup(ugoData, acadNodes);
                }
            }
    }

    #endregion

    #region Класс редактора УГО

    /// <summary>
    /// Backing field; its default value is Standart.
    /// </summary>
    private UgoEditorFormView _ugoEditorType;

    /// <summary>
    /// Setting the editor type also calls Activate, which reloads the catalog and replaces the
    /// shared repository.
    /// </summary>
    public UgoEditorFormView UgoEditorType
    {
        set
        {
            _ugoEditorType = value;
            Activate();
        }
        get => _ugoEditorType;
    }

    private EditorUgoForm GetNewForm()
    {
        return UgoEditorType switch
        {
            UgoEditorFormView.Standart => new UgoPropertiesForm(),
            UgoEditorFormView.StandartWithFilter => new UgoPropertiesFormWithFilter(),
            _ => throw new Exception(LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.НеИзвестныТипРедактораУГО)),
        };
    }

    #endregion

    #region Смена УГО

    /// <summary>
    /// Returns, as a new list that may be empty, the nodes whose UgoId handle resolves to ugoId.
    /// Nodes whose handles do not resolve are skipped.
    /// </summary>
    private List<IAcadNode> GetObjects(ObjectId ugoId, IEnumerable<IAcadNode> nodes)
    {
        var list = new List<IAcadNode>();
        foreach (var node in nodes)
        {
            var id = _woFactory.GetIdByHandle(node.UgoId.handle);
            if (id.IsNull) continue;
            if (id != ugoId) continue;
            {
                list.Add(node);
            }
        }

        return list;
    }

    /// <summary>
    /// Назначить указанный УГОблок для выбранных элементов
    /// </summary>
    public void ChangeUgoForElementGroup(WoUgoData newData, IEnumerable<IAcadNode?> nodes)
    {
        // The sequence is materialized once, or reused when it is already a list, so the emptiness
        // check and the loop do not enumerate it twice.
        var nodesList = nodes as IList<IAcadNode?> ?? nodes.ToList();

        if (!nodesList.Any())
        {
            return;
        }

        ObjectId ugoId = default;
        // If the new UGO's file and name do not resolve to a block id, no node is changed.
        _woUgoManager.GetUgoId(out ugoId, newData.FileName, newData.UgoName);
        if (ugoId.IsNull) return;
        var refreshBlocksList = new List<GlobalId>();
        // A node is skipped when it is null or has no UgoId, when its block handle does not
        // resolve, when the manager cannot read UGO data for its current block, or when its
        // element type id differs from newData.UgoElemTypeId.
        foreach (var cadNode in nodesList.Where(n => n != null))
        {
            var guid = cadNode.UgoId;
            if (guid.IsNull) continue;
            var woObj = _woFactory.GetIdByHandle(guid.handle);
            if (woObj.IsNull) continue;
            WoUgoData ugoData = default;
            if (_woUgoManager.GetBlockUgoData(woObj, out ugoData) != ErrCode.ERR_OK) continue;
            var typeId = _ugoTypes.TryGetTypeId(cadNode.GetType());
            if (typeId != newData.UgoElemTypeId) continue;
            // Close runs in finally, so the element is closed even if setting a property throws;
            // the using block also disposes the wrapper. The block id, modifier behaviour and
            // stretch flag all come from newData.
            using (var wsWoWrapper = _woFactory.NewWsWoWrapper())
            {
                try
                {
                    wsWoWrapper.WorkWith(cadNode.AcId);
                    wsWoWrapper.Open();
                    wsWoWrapper.UgoId = ugoId;
                    wsWoWrapper.WoElement.ModifierBehaivior = newData.UgoModifier;
                    wsWoWrapper.WoElement.IsStretch = newData.IsStretch;
                }
                finally
                {
                    wsWoWrapper.Close();
                }
            }

            // Graph nodes linked to the element are gathered for a later check. An id can be
            // gathered more than once when elements share neighbours.
            _woHLGraphIterator.GetNodes(out var refreshBlocksArray, cadNode.AcId);

            refreshBlocksList.AddRange(refreshBlocksArray);
        }

        // Checks run only after every element has been re-pointed, so each one sees the final
        // block assignments. Ids whose handle no longer resolves are skipped.
        foreach (var refreshBlockId in refreshBlocksList)
        {
            var id = _woFactory.GetIdByHandle(refreshBlockId.handle);
            if (id.IsNull) continue;
            _cadWoLinker.CheckNode(id);
        }
    }

    #endregion

    #region Callback УГО

    /// <summary>
    /// Raised by OnNeedSave, with this component as sender and empty arguments.
    /// </summary>
    public event EventHandler? NeedSave;

    public void OnNeedSave()
    {
        NeedSave?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Category path of the last window closed without a cancel. It is null until then and is
    /// shared by every selection window.
    /// </summary>
    private List<string>? _lastSelectedPath = null;

    #endregion

    #region Фильтры

    public bool IsUseDbFilters
    {
        get; set;
    }

    /// <summary>
    /// Построить таблицу сортировки, которая содержит категории, в которых сгруппрированны УГО,
    /// для виджетов справочников
    /// </summary>
    public void BuildSortTable(UgoSortTable curSortTable)
    {
        // Starts from the roots of the shared repository, so the table reflects that repository's
        // tree as it currently stands.
        BuildSortTable(((IUgoRepository)_ugoRepository).Roots, curSortTable);
    }

    /// <summary>
    /// Построить таблицу сортировки "уго" для виджетов справочника
    /// </summary>
    private static void BuildSortTable(IEnumerable<CatalogItem> catalogItems, IItemComposite sortTable)
    {
        // Works depth-first. Each catalog item becomes a sorted table, named and titled with the
        // item's text and appended to its parent's children, then filled from the item's own child
        // items. For example, root A with child B yields table A containing table B; an item with
        // no children gives an empty table.
        foreach (var catalogItem in catalogItems)
        {
            var curSortTable = new UgoSortTable { IsSorted = true };
            curSortTable.Text = curSortTable.Name = catalogItem.Text;
            sortTable.Children.Add(curSortTable);
            BuildSortTable(catalogItem.GetChildren<CatalogItem>(), curSortTable);
        }
    }

    #endregion
}
