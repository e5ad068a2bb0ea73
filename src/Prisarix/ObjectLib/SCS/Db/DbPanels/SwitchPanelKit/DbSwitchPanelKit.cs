/*
 * Models a switch-panel kit: an assembled patch panel plus the socket modules placed in its slots,
 * kept as the kit's children. Most catalog properties, such as dimensions, codes and graphic
 * references, are read through from the chosen panel. Block names, block file names, description
 * and catalog can be overridden locally. As a space, its Items list the panel wrapper first and
 * then every child module. Instances and Db3dView both run the synchronizer before building their
 * result. Modules are added through the module placer from the context menu, removed through
 * RemoveModule, and reordered by slot in InsertionSortChildren, which then saves.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Db.Space;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Enums;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.Platform.Images;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Wpf.PropertyGrid.Editors;
using Enum = System.Enum;
#pragma warning disable CS8618

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

[ItemSerializable]
[DataType(Name = "DbSwitchPanelKit", Text = ObjectLibScsLocalizationDictionary.СборкиКоммутационныхПанелей, Category = PlatformLocalizationDictionary.Коммутация)]
public sealed class DbSwitchPanelKit : DbScsSwitchPanel, IDbSpace, IDbScsPanel
{
    /// <summary>
    /// Each helper is constructed with this kit in the constructor and works on its state.
    /// </summary>
    private readonly SwitchPanelKitSynchronizer _synchronizer;
    private readonly SwitchPanelKitModulePlacer _modulePlacer;
    private readonly SwitchPanelKitGraphicsBuilder _graphicsBuilder;
    /// <summary>
    /// Holds whatever panel was last accepted; the SwitchPanel getter re-checks the panel type, but
    /// most read-through properties use this field directly.
    /// </summary>
    private DbScsSwitchUtpPanel? _switchPanel;
    private DbScsSwitchUtpPanelWrapper? _switchPanelSpaceWrapper;
    private string _dbCatalog = string.Empty;
    private string _blockFileName = string.Empty;
    private string _blockName = string.Empty;
    private string _backBlockFileName = string.Empty;
    private string _backBlockName = string.Empty;
    private string _dbDescription = string.Empty;

    public SpaceId SpaceId { get; } = SpaceIdFactory.GetNewId();

    public DbSwitchPanelKit()
    {
        _synchronizer = new SwitchPanelKitSynchronizer(this);
        _modulePlacer = new SwitchPanelKitModulePlacer(this);
        _graphicsBuilder = new SwitchPanelKitGraphicsBuilder(this);
    }

    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ИмяСборки, Name = nameof(AssemblyName), Main = true, Category = PlatformLocalizationDictionary.Общие)]
    public string AssemblyName
    {
        get => Text;
        set => Text = value;
    }

    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Каталог, MaxLength = 4096, Category = PlatformLocalizationDictionary.Общие, Description = PlatformLocalizationDictionary.ИмяКаталога)]
    public string DbCatalog
    {
        get => _dbCatalog;
        // Writing goes through Category, so the equality check and the category-changed
        // notification apply.
        set => Category = value;
    }

    [DataFieldParent(Text = ObjectLibScsLocalizationDictionary.НаборнаяПатчПанель, HasResetMenuItem = true)]
    [CompatibleObjectFilter(typeof(SwitchPanelKitCompatibleSwitchPanelFilter))]
    public DbScsSwitchUtpPanel? SwitchPanel
    {
        get
        {
            return _switchPanel is { PanelType: PatchPanelType.Assembled }
                ? _switchPanel
                : null;
        }

        set
        {
            // A panel that is not Assembled is silently ignored, while null is accepted and clears
            // the panel.
            if (value is { PanelType: not PatchPanelType.Assembled })
            {
                return;
            }
            // The cached wrapper is dropped only when a different reference arrives; assigning the
            // same panel again keeps it.
            if (!ReferenceEquals(_switchPanel, value))
                _switchPanelSpaceWrapper = null;
            _switchPanel = value;
        }
    }

    public DbScsSwitchUtpPanelWrapper? SwitchPanelSpaceWrapper
    {
        get
        {
            if (SwitchPanel is null)
                return null;
            // The wrapper is created lazily and recreated after SwitchPanel changes.
            return _switchPanelSpaceWrapper ??= new DbScsSwitchUtpPanelWrapper(SwitchPanel);
        }
    }

    public override int SlotsCount => _switchPanel?.SlotsCount ?? 0;

    /// <summary>
    /// Sums the slots occupied by each module; for example, modules reported at 1 and 2 slots give
    /// 3.
    /// </summary>
    public int ActiveSlotsCount => GetWrappers().Sum(SwitchPanelKitModuleSizeProvider.GetOccupiedSlotsCount);

    public IReadOnlyList<IDbSpaceItem> Items
    {
        get
        {
            // The extra capacity is for the panel wrapper, which always comes before the modules.
            var items = new List<IDbSpaceItem>(Children.Count + 1);
            if (SwitchPanelSpaceWrapper is not null)
            {
                items.Add(SwitchPanelSpaceWrapper);
            }

            foreach (var item in Children)
            {
                // Every child must implement IDbSpaceItem, or the cast throws.
                items.Add((IDbSpaceItem) item);
            }

            return items;
        }
    }

    public IReadOnlyList<IDbSpaceItemInstance<IDbSpaceItem>> Instances
    {
        get
        {
            // Synchronizes first so the instances are built from the synchronized children.
            _synchronizer.SynchronizeBeforeAccess();
            return Items.Select(i => i.GetItemInstance()).ToList();
        }
    }

    public void SaveSpace() => DataObject?.SaveObject(this);

    public void UpdateGraphicProvider() 
    {
    }

    public override IDbGraphic Db3dView
    {
        get
        {
            _synchronizer.SynchronizeBeforeAccess();
            return _graphicsBuilder.Build();
        }
    }

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        // Read-only access or having no panel yields an empty menu.
        if (isReadOnly || _switchPanel == null)
            return new List<ContextMenuCommandItem>();
        return new List<ContextMenuCommandItem>()
        {
            new("_addItem", PlatformLocalizationDictionary.Добавить, Prisarix.Platform.Images.ToolAdd)
            {
                ClickDelegate = (_) => _modulePlacer.AddNewElements(),
            },
            new("_clearAll", PlatformLocalizationDictionary.ОчиститьВсе, Prisarix.Platform.Images.Remove)
            {
                ClickDelegate = (_) => ClearAllModules(),
            },
        };
    }

    public void RemoveModule(DbScsUtpSocketWrapper? wrapper)
    {
        if (wrapper == null)
            return;
        Children.Remove(wrapper);
    }

    public List<DbScsUtpSocketWrapper> GetWrappers()
    {
        // The cast throws if any child is not a DbScsUtpSocketWrapper.
        return Children.Cast<DbScsUtpSocketWrapper>().ToList();
    }

    /// <summary>
    /// Stable insertion sort by SlotNumber: the strict comparison keeps equal slots in their
    /// original order. For example, slots 3, 1, 2 become 1, 2, 3.
    /// </summary>
    internal void InsertionSortChildren()
    {
        var items = GetWrappers();
        for (var i = 1; i < items.Count; i++)
        {
            var key = items[i];
            var j = i - 1;
            while (j >= 0 && items[j].SlotNumber > key.SlotNumber)
            {
                items[j + 1] = items[j];
                j--;
            }
            items[j + 1] = key;
        }

        // The children are rewritten inside a single update, and finally ends it even if an Add
        // throws.
        try
        {
            Children.BeginUpdate();
            Children.Clear();
            foreach (var module in items)
            {
                Children.Add(module);
            }
        }
        finally
        {
            Children.EndUpdate();
        }

        // Persists the new order.
        DataObject?.SaveObject(this);
    }

    private void ClearAllModules()
    {
        // Declining the confirmation keeps all modules.
        if (!SwitchPanelDialogsProvider.AskToClearKit())
            return;
        Children.Clear();
    }

    /// <summary>
    /// Static, so it is shared by every kit; each SetEmptyObject call overwrites it for all
    /// instances.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject? emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Without a panel, a new default matrix is returned on each access.
    /// </summary>
    SpaceItemMatrix3d IDbScsPanel.MountingTransformMatrix => _switchPanel?.MountingTransformMatrix ?? new SpaceItemMatrix3d();

    SpaceItemMatrix3d IDbScsPanel.BoardMatrix => _switchPanel?.BoardMatrix ?? new SpaceItemMatrix3d();

    public override ScsPortType? PortType => _switchPanel?.PortType;

    public override string Category
    {
        get => _dbCatalog;
        set
        {
            if (_dbCatalog == value)
                return;
            _dbCatalog = value;
            OnCategoryChanged();
        }
    }

    /// <summary>
    /// Uses the filtered SwitchPanel, so it is empty when the stored panel is not Assembled, unlike
    /// the neighbouring properties.
    /// </summary>
    public override string DbName => SwitchPanel?.DbName ?? string.Empty;

    public override string DbSeries => _switchPanel?.DbSeries ?? string.Empty;

    [PropertyOrder(102)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Name = "Description", EditorType = typeof(MultilineEditor), MaxLength = 4096, Category = PlatformLocalizationDictionary.Общие)]
    public override string DbDescription
    {
        get
        {
            // An empty local description falls back to the panel's; null assignments are ignored,
            // while an empty string restores the fallback.
            if (string.IsNullOrEmpty(_dbDescription)) return _switchPanel?.DbDescription ?? string.Empty;
            return _dbDescription;
        }
        set
        {
            if (value == null || _dbDescription == value)
                return;
            _dbDescription = value;
        }
    }

    public override string DbSpecDescription => _switchPanel?.DbSpecDescription ?? string.Empty;

    public override string DbClassificatorCode => _switchPanel?.DbClassificatorCode ?? string.Empty;

    public override string DbDocument => _switchPanel?.DbDocument ?? string.Empty;

    public override string Code => _switchPanel?.Code ?? string.Empty;

    public override string EtmCode => _switchPanel?.EtmCode ?? string.Empty;

    public override string Manufacturer => _switchPanel?.Manufacturer ?? string.Empty;

    public override string Url => _switchPanel?.Url ?? string.Empty;

    public override string Mass => _switchPanel?.Mass ?? string.Empty;

    public override int SlotSize => _switchPanel?.SlotSize ?? 0;

    [PropertyOrder(202)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяФайлаБлока, Name = nameof(BlockFileName), Category = WireCommonLocalizationDictionary.Представление,
        EditorType = typeof(ShellViewDwgOpenEditor), DefaultValue = "19-PANELS.dwg")]
    public override string BlockFileName
    {
        get
        {
            if (!string.IsNullOrEmpty(_blockFileName)) return _blockFileName;
            return _switchPanel?.BlockFileName ?? string.Empty;
        }

        set
        {
            // Changing the file clears the local block name, so BlockName falls back to the
            // panel's until it is set again.
            if (_blockFileName == value)
                return;
            _blockFileName = value ?? string.Empty;
            _blockName = string.Empty;
        }
    }

    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяБлока, Name = nameof(BlockName), Category = WireCommonLocalizationDictionary.Представление, TypeConverter = typeof(ViewValuesConverter))]
    public override string BlockName
    {
        get
        {
            if (!string.IsNullOrEmpty(_blockName)) return _blockName;
            return _switchPanel?.BlockName ?? string.Empty;
        }
        // Null is stored as empty, which means the panel's block name is used.
        set => _blockName = value ?? string.Empty;
    }

    [PropertyOrder(204)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяФайлаНиВидА, Name = nameof(BackBlockFileName), Category = WireCommonLocalizationDictionary.Представление,
        EditorType = typeof(ShellViewDwgOpenEditor))]
    public override string BackBlockFileName
    {
        get
        {
            if (!string.IsNullOrEmpty(_backBlockFileName)) return _backBlockFileName;
            return _switchPanel?.BackBlockFileName ?? string.Empty;
        }

        set
        {
            if (_backBlockFileName == value)
                return;
            // As with the front block, a new back file resets the local back block name to the
            // panel fallback.
            _backBlockFileName = value ?? string.Empty;
            _backBlockName = string.Empty;
        }
    }

    [PropertyOrder(205)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяБлокаНиВидСзади, Name = nameof(BackBlockName), Category = WireCommonLocalizationDictionary.Представление, TypeConverter = typeof(BackViewValuesConverter))]
    public override string BackBlockName
    {
        get
        {
            if (!string.IsNullOrEmpty(_backBlockName)) return _backBlockName;
            return _switchPanel?.BackBlockName ?? string.Empty;
        }
        set => _backBlockName = value ?? string.Empty;
    }

    /// <summary>
    /// Dimensions are zero when no panel is set.
    /// </summary>
    public override double Width => _switchPanel?.Width ?? 0;

    public override double Height => _switchPanel?.Height ?? 0;

    public override double Depth => _switchPanel?.Depth ?? 0;

    public override DbGraphic? DbGraphicRef => _switchPanel?.DbGraphicRef;

    public override DbImages? DbImageRef => _switchPanel?.DbImageRef;

    public override ScsCableSystemType? CableSystemType => _switchPanel?.CableSystemType;

    public override IEnumerable<Enum> Images
    {
        get
        {
            return new List<Enum>()
            {
                ObjectLib.SCS.Db.Images.CommutationPanel,
            };
        }
    }
}
