using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data.UI;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db.DbPanels.PropertyVisible;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Enums;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Reflection;
using Prisarix.CAE.Db.Space;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels;

/// <summary>
/// СКС. Панель коммутационная (кросс)
/// </summary>
[ItemSerializable]
[DataTypeOldName (@"Коммутационная панель")]
[DataType (Name = "ScsSwitchUtpPanel", Text = ObjectLibScsLocalizationDictionary.КоммутационныеПанели, Category = PlatformLocalizationDictionary.КоммутационноеОборудование1, Icon = Prisarix.ObjectLib.SCS.Db.Images.connector)]
public sealed class DbScsSwitchUtpPanel : DbScsSwitchPanel
{
    #region Приватные поля
    
    /// <summary>
    /// Cache for the slot list. It is rebuilt whenever _slotsDirty is set by RebuildSpace.
    /// </summary>
    private IReadOnlyList<DbScsModuleSlot> _cachedSlots;
    private bool _slotsDirty = true;
    private PatchPanelType _panelType;

    #endregion
    
    /// <summary>
    /// Hidden field that stores the slot layout as serialized matrices. The getter always reflects
    /// the current Space.
    /// </summary>
    [DataFieldPrimitive (Text = WireCommonLocalizationDictionary.ШаблонЭкранногоМодуля, Category = PlatformLocalizationDictionary.Конструктивные, Visible = false)]
    public string SlotsStringData {
        get => ModuleSlotsSerializer.Serialize(GetSpaceSlots());
        set
        {
            // Slots are restored only while loading from the database. An empty value or a normal
            // edit changes nothing, so the ClearSlotsInfo write is always ignored.
            if (string.IsNullOrEmpty(value) || !IsDbSerialization) return;
            var slots = ModuleSlotsSerializer.Deserialize(value);
            RebuildSpace(slots);
        }
    }
    
    protected override void OnInletCountChanged()
    {
        base.OnInletCountChanged();
        // During loading, SlotsStringData restores the layout, so generating default slots here
        // would override it.
        if (IsDbSerialization) return;
        ClearSlotsInfo();
        // A changed port count throws away the current layout and lays out a fresh default grid.
        var newSlots = CreateNewSlots();
        RebuildSpace(newSlots);
    }

    private List<DbScsModuleSlot> CreateNewSlots()
    {
        return ModuleSlotsCreator.CreatePanelSlots(this);
    }

    private void ClearSlotsInfo()
    {
        SlotsStringData = string.Empty;
    }

    private void InvalidateSlotsCache() => _slotsDirty = true;

    /// <summary>
    /// Returns the DbScsModuleSlot items in their Space order, which is also the order used for
    /// serialization.
    /// </summary>
    public IReadOnlyList<DbScsModuleSlot> GetSpaceSlots()
    {
        if (!_slotsDirty && _cachedSlots != null)
            return _cachedSlots;

        var slots = new List<DbScsModuleSlot>();

        foreach (var item in Space.Items)
        {
            if(item is DbScsModuleSlot slot)
                slots.Add(slot);
        }

        _cachedSlots = slots;
        _slotsDirty = false;

        return _cachedSlots;
    }
    
    private void RebuildSpace(List<DbScsModuleSlot> slots)
    {
        // The first two Space items are kept and everything after them is replaced by slots. This
        // assumes the slots always follow those two items.
        var items = Space.Items.Take(2).ToList();
        
        if (slots != null)
            items.AddRange(slots);

        Space = new DbWrapperSpace(this, items);
        
        InvalidateSlotsCache();
    }

    public override void SetEmptyObject (IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    ///     Тип панели
    /// </summary>
    [PropertyOrder (200)]
    [DataFieldPrimitive (Text = ObjectLibScsLocalizationDictionary.ВидПанели, Category = PlatformLocalizationDictionary.Конструктивные)]
    public PatchPanelType PanelType
    {
        get => _panelType;
        // Unlike PortType, this passes false, so changing the panel type uses the other mode of
        // category notification.
        set => SetCategoryChangedValue (ref _panelType, value, false);
    }

    public static IDbObject EmptyObjRef { get; private set; }
    
    public override bool IsPortOwnerPanel => true; 

    /// <summary>
    /// Тип портов панели
    /// </summary>
    [PropertyOrder (203)]
    [DataFieldParent (Text = ObjectLibScsLocalizationDictionary.ТипыПортов, Category = PlatformLocalizationDictionary.Конструктивные, HasResetMenuItem = true)]
    [DynamicPropertyFilter (typeof (PropertyVisible.PropertyVisible.IsPreAssembledPanelType))]
    public override ScsPortType PortType { get; set; }

    /// <summary>
    /// Тип каблйной системы (COF и т.п.)
    /// </summary>
    [PropertyOrder (204)]
    [DataFieldParent (Text = WireCommonLocalizationDictionary.ТипКабельнойСистемы, Category = PlatformLocalizationDictionary.Конструктивные, HasResetMenuItem = true)]
    [DynamicPropertyFilter (typeof (PropertyVisible.PropertyVisible.IsPreAssembledPanelType))]
    public override ScsCableSystemType CableSystemType { get; set; }
    
    public override string Category
    {
        get
        {
            // Assembled panels use the "assembled" folder, with the series as a subfolder if one
            // is set; other panel types fall back to the port-type rules.
            if (PanelType == PatchPanelType.Assembled)
            {
                var prefixCategory = LocalizationManager.Localize(ObjectLibScsLocalizationDictionary.Наборные);
                if (!string.IsNullOrEmpty(DbSeries)) return prefixCategory + @"\" + DbSeries;

                return prefixCategory;
            }

            return base.Category;
        }
    }
}
