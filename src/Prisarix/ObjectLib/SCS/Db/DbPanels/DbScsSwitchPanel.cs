/*
 * Describes a structured-cabling switch panel with a port count, a port type and a cable system,
 * and derives its catalogue category from the port medium and the series. SlotsCount and PortType
 * carry a dynamic property filter tied to port-owner display. IsShowPortOwnerPrps only mirrors the
 * virtual IsPortOwnerPanel, which is false here and can be overridden. Changes to the port count
 * reach subclasses through the OnInletCountChanged hook.
 */
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db.DbPanels.PropertyVisible;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Studio.Reflection;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Data;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels;

/// <summary>
/// СКС. Панель
/// </summary>
[ItemSerializable]
public class DbScsSwitchPanel : DbScsPanel, IShowPortOwnerPrpsProvider
{
    #region Конструктор

    public DbScsSwitchPanel ()
    {
    }

    #endregion

    #region Приватные члены

    private int _slotsCount;
    private ScsPortType _portType;

    #endregion

    /// <summary>
    /// Является ли панель "Панелью владельцем портов"
    /// <value>true - является, false - не является (по умолчанию)</value>>
    /// </summary>
    public virtual bool IsPortOwnerPanel => false;
    
    #region IShowPortOwnerPrpsProvider
    
    [DataFieldPrimitive(Text = "IsShowPortOwnerPrps", Category = PlatformLocalizationDictionary.Конструктивные, ReadOnly = true, Visible = false)]
    public bool IsShowPortOwnerPrps 
    {
        // Read-only in effect: the getter mirrors IsPortOwnerPanel and the empty setter discards
        // any assigned value.
        get => IsPortOwnerPanel;
        set { }
    }
    
    #endregion

    /// <summary>
    /// Количество портов
    /// </summary>
    [PropertyOrder(202)]
    [DynamicPropertyFilter (typeof (PropertyVisible.PropertyVisible.IsShowPortOwnerPrps))]
    [DataFieldPrimitive (Text = ObjectLibScsLocalizationDictionary.Кол_воПортов, Category = PlatformLocalizationDictionary.Конструктивные, Name = "InletCount")]
    public virtual int SlotsCount
    {
        get => _slotsCount;
        set
        {
            // Negative and unchanged values are ignored. Setting 12 twice calls
            // OnInletCountChanged only once, and setting -1 leaves the count as it was.
            if (_slotsCount == value || value < 0) return;
            _slotsCount = value;
            OnInletCountChanged ();
        }
    }

    /// <summary>
    /// Empty here. It is called only after the stored count actually changes, so overrides can
    /// rebuild whatever depends on it.
    /// </summary>
    protected virtual void OnInletCountChanged ()
    {
        
    }

    /// <summary>
    /// Тип портов панели
    /// </summary>
    [PropertyOrder(203)]
    [DataFieldParent (Text = ObjectLibScsLocalizationDictionary.ТипыПортов, Category = PlatformLocalizationDictionary.Конструктивные, HasResetMenuItem = true)]
    [DynamicPropertyFilter (typeof (PropertyVisible.PropertyVisible.IsShowPortOwnerPrps))]
    
    public virtual ScsPortType PortType
    {
        get => _portType;
        // Category below is computed from PortType, so a new port type also changes the category
        // text.
        set => SetCategoryChangedValue (ref _portType, value, true);
    }

    /// <summary>
    /// Фактический тип порта с учетом null - если тип не задан - возвращается пустой тип порта
    /// </summary>
    public ScsPortType PortTypeSafe => PortType ?? ScsPortType.EmptyPortType;
    
    /// <summary>
    /// Тип каблйной системы (COF и т.п.)
    /// </summary>
    [PropertyOrder(204)]
    [DataFieldParent (Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТипКабельнойСистемы, Category = PlatformLocalizationDictionary.Конструктивные,
        HasResetMenuItem = true)]
    public virtual ScsCableSystemType CableSystemType { get; set; }
    
    /// <summary>
    /// Computed on each read from PortType and DbSeries, and assigned values are discarded. A null
    /// port type gives an empty string. An optical port type gives the localized optical-panels
    /// text plus a backslash and the series, or the optical no-series text when there is no series.
    /// Any other medium gives the copper texts, with the series formatted in when present.
    /// </summary>
    public override string Category 
    { 
        get
        {
            if (PortType == null)
                return string.Empty;
            if (PortType.EnvType == CordTypeEnum.Optical)
                return !string.IsNullOrEmpty(DbSeries)
                    ? string.Format(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ОптическиеПанели.GetLocalizedString() + @"\{0}", DbSeries)
                    : ObjectLibScsLocalizationDictionary.Оптические_БезСерии.GetLocalizedString();

            return string.IsNullOrEmpty(DbSeries) 
                ? ObjectLibScsLocalizationDictionary.Медные_БезСерии.GetLocalizedString() 
                : string.Format (ObjectLibScsLocalizationDictionary.Медные__0_.GetLocalizedString(), DbSeries);
        }
        set { }
    }
}
