/*
 * Describes one catalog record for a switching device: a starter, contactor or relay. Its
 * properties carry attributes that place them in a property grid and a specification by category
 * and order. Some values are computed from stored ones: the phase count from the pole count, the
 * category from purpose and series, and the feeder names from the device type, the relay type and
 * the name within the assembly. A static reference holds the empty object for the whole type. An
 * event lets the property grid hear about image changes.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.AcElectricalEquipment;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.ComponentModel;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

/// <summary>
/// CategoryOrders pairs each property-grid category with a sort number, so general fields come
/// first and reference fields last.
/// </summary>
[DataType(Name = "ElStarter", Text = ElsLocalizationDictionary.Пускатели_КонтакторыИРеле, Category = ElsLocalizationDictionary.КоммутационныеАппараты)]
[CategoryOrders(
    PlatformLocalizationDictionary.Общие, 1,
    PlatformLocalizationDictionary.Технические, 2,
    PlatformLocalizationDictionary.Электрические, 3,
    PlatformLocalizationDictionary.ВариантыИсполнения, 4,
    PlatformLocalizationDictionary.СубэлементыИМодули, 5,
    PlatformLocalizationDictionary.Справочно, 6)]
public sealed class DbElStarter : ElDbCommutationalDeviceBase, IPropertyGridImageProvider, IDbFiderGadget, IDbDeviceTypeProvider, ICategoryProvider, IDbIsModuleProvider
{
    /// <summary>
    /// The static EmptyObjRef is shared by every DbElStarter, so whichever instance calls this last
    /// decides the value all of them see.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }
    /// <summary>
    /// Пустое устройство для текущего типа.
    /// </summary>
    public static IDbObject EmptyObjRef
    {
        get;
        private set;
    }

    /// <summary>
    /// Shows only the database name, not the purpose, series or device type.
    /// </summary>
    public override string ToString()
    {
        return DbName;
    }

    /// <summary>
    /// Назначение.
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Назначение,
        Category = PlatformLocalizationDictionary.Общие,
        Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел,
        TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
    public string Purpose
    {
        // A stored null reads back as an empty string, so Category never gets a null purpose from
        // this getter.
        get
        {
            if (_purpose == null)
            {
                return string.Empty;
            }
            return _purpose;
        }
        set
        {
            // Purpose is one input of Category, and this setter goes through
            // SetCategoryChangedValue, while NameConsistingOfNcu below assigns its field directly.
            SetCategoryChangedValue(ref _purpose, value);
        }
    }
    private string _purpose = string.Empty;

    [PropertyOrder(102)]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.НаименованиеВСоставеНКУ,
        Category = PlatformLocalizationDictionary.Общие)]
    public string NameConsistingOfNcu
    {
        get
        {
            return _nameConsistingOfNcu;
            
        }
        set
        {
            _nameConsistingOfNcu = value;
            // The field is assigned first, so handlers read the new value. The notice is named
            // "Text", not this property, so a listener that watches NameConsistingOfNcu by name
            // gets no notice.
            InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
        }
    }
    /// <summary>
    /// Starts as the localized text of a fixed key, not empty. Until it is cleared,
    /// NameNcu_OR_DbName and GetShortName return this text instead of DbName.
    /// </summary>
    private string _nameConsistingOfNcu = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.Наименование);

    /// <summary>
    /// Наименование НКУ.
    /// </summary>
    [SpecField(
        Text = "NameNcu/(DbName if NameNcu empty)",
        Category = PlatformLocalizationDictionary.Общие
        )]
    public string NameNcu_OR_DbName
    {
        // Null and empty both fall back. With NameConsistingOfNcu set to "" and DbName "K1", the
        // result is "K1".
        get
        {
            if (!string.IsNullOrEmpty(NameConsistingOfNcu))
            {
                return NameConsistingOfNcu;
            }

            return DbName;
        }
    }

    [PropertyOrder(199)]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.PoleCount,
        Category = PlatformLocalizationDictionary.Технические,
        DefaultValue = ElPoleCountEnum.PC_3P,
        Name = "DbPoleCountEnum")]
    [EvosProperty(typeof(EvosElPoleCountEnumPropertySetter))]
    public ElPoleCountEnum DbPoleCount
    {
        get
        {
            return _poleCount;
        }
        set
        {
            // Pole count goes through the same category-aware setter as Purpose. PhaseCount is
            // worked out from it on every read.
            SetCategoryChangedValue(ref _poleCount, value);
        }
    }
    private ElPoleCountEnum _poleCount = ElPoleCountEnum.PC_3P;

    /// <summary>
    /// Two- and single-pole variants map to one phase, and three- and four-pole variants to three.
    /// For example, PC_2P gives ONE and PC_4P gives THREE. Any value not listed also gives ONE.
    /// </summary>
    public PhaseCountEnum PhaseCount => DbPoleCount switch
    {
        ElPoleCountEnum.PC_1P => PhaseCountEnum.ONE,
        ElPoleCountEnum.PC_1PN => PhaseCountEnum.ONE,
        ElPoleCountEnum.PC_2P => PhaseCountEnum.ONE,
        ElPoleCountEnum.PC_3P => PhaseCountEnum.THREE,
        ElPoleCountEnum.PC_3PN => PhaseCountEnum.THREE,
        ElPoleCountEnum.PC_4P => PhaseCountEnum.THREE,
        _ => PhaseCountEnum.ONE
    };

    /// <summary>
    /// Номинальное напряжение.
    /// </summary>
    [PropertyOrder(198)]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.Напряжение_В,
        Category = PlatformLocalizationDictionary.Технические,
        Name = "Voltage")
    ]
    [EvosProperty(typeof(EvosAcEquipmentVoltagePropertySetter))]
    public double DbVoltage
    {
        // Starts at 380 until a loaded or set value replaces it. The getter does no range check.
        get;
        set;
    } = 380;

    /// <summary>
    /// НКУ: НОМИНАЛЬНЫЙ ТОК НА НАПРЯЖЕНИЕ 220 ИЛИ 230В ПЕРЕМ ТОКА. ДЛЯ ПРОВОДНИКА
    /// </summary>
    [PropertyOrder(198)]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.НоминальныйТокIn_А,
        Category = PlatformLocalizationDictionary.Технические,
        Name = "NominalCurrent")]
    [EvosProperty(typeof(EvosAcEquipmentRatedCurrentPropertySetter))]
    public double DbNominalCur
    {
        // Starts at 5. Unlike ActiveResistance, a zero or negative value is returned as stored.
        get;
        set;
    } = 5;

    /// <summary>
    /// Тип аппарата.
    /// </summary>
    [PropertyOrder(201)]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ТипАппарата,
        Category = PlatformLocalizationDictionary.Технические,
        DefaultValue = ElDeviceTypeEnum.STARTER)]
    public ElDeviceTypeEnum DbDeviceType
    {
        // Has no initializer, so it holds the enum's zero value until set. FiderGadgetName
        // switches on it, and several properties below name device-type filter classes in their
        // DynamicPropertyFilter attributes.
        get;
        set;
    }

    /// <summary>
    /// Тип стартера NOT_REVERSE REVERSE.
    /// </summary>
    [PropertyOrder(202)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbDeviceTypeIsNotRelay))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ТипПускателяИлиКонтактора,
        Category = PlatformLocalizationDictionary.Технические,
        DefaultValue = ElStarterTypeEnum.NOT_REVERSE
    )]
    public ElStarterTypeEnum DbStarterType
    {
        get;
        set;
    } = ElStarterTypeEnum.NOT_REVERSE;

    /// <summary>
    /// Напряжение управляющих катушек, В.
    /// </summary>
    [PropertyOrder(200)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbDeviceTypeIsNotRelay))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.НапряжениеКатушкиУправления_В,
        Category = PlatformLocalizationDictionary.Технические,
        Name = "CoilControlVoltage")]
    public double DbCoilControlVoltage
    {
        get;
        set;
    }
    /// <summary>
    /// Количество НО контактов.
    /// </summary>
    [PropertyOrder(220)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbDeviceTypeIsNotRelay))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.КоличествоНОКонтактов,
        Category = PlatformLocalizationDictionary.Технические,
        Description = ElsLocalizationDictionary.КоличествоНОКонтактов)]
    public string ContactNOCount
    {
        // Kept as text rather than a number, with an empty string as the start value rather than
        // null.
        get;
        set;
    } = string.Empty;

    /// <summary>
    /// Количество НЗ контактов.
    /// </summary>
    [PropertyOrder(221)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbDeviceTypeIsNotRelay))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.КоличествоНЗКонтактов,
        Category = PlatformLocalizationDictionary.Технические,
        Description = ElsLocalizationDictionary.КоличествоНЗКонтактов)]
    public string ContactNZCount
    {
        get;
        set;
    } = string.Empty;

    /// <summary>
    /// Нижняя граница диапазона несрабатывания.
    /// </summary>
    [PropertyOrder(205)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbDeviceTypeStarter))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.НижняяГраницаДиапазонаНесрабатывания_А,
        Category = PlatformLocalizationDictionary.Технические,
        Description = ElsLocalizationDictionary.НижняяГраницаДиапазонаНесрабатывания_А)]
    public double LowBoundFaultCurrent
    {
        get;
        set;
    }

    /// <summary>
    /// Верхняя граница диапазона несрабатывания.
    /// </summary>
    [PropertyOrder(206)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbDeviceTypeStarter))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ВерхняяГраницаДиапазонаНесрабатывания_А,
        Category = PlatformLocalizationDictionary.Технические,
        Description = ElsLocalizationDictionary.ВерхняяГраницаДиапазонаНесрабатывания_А)]
    public double HightBoundFaultCurrent
    {
        get;
        set;
    }

    /// <summary>
    /// Тип реле.
    /// </summary>
    [PropertyOrder(207)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbDeviceTypeRelay))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ТипРеле,
        Category = PlatformLocalizationDictionary.Технические,
        TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
    [DataOldPrimitiveTableFieldName("PrevRelayType", "CurrentRelayType", "RelayType")]
    public string CurrentRelayType
    {
        // Has no initializer, so it is null until set. FiderGadgetName checks for both null and
        // empty before using it.
        get;
        set;
    }

    [PropertyOrder(222)]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.АктивноеСопротивлениеПолюсаR_МОм,
        Category = PlatformLocalizationDictionary.Электрические,
        Name = "ActiveResistance")]
    public double ActiveResistance
    {
        get
        {
            // The negated comparison also catches NaN, which fails every comparison. For example,
            // -2, 0 and NaN all read as 0, while 1.5 reads as 1.5. The stored field keeps the raw
            // value.
            if (!(_activeResistance > 0))
            {
                return 0;
            }
            return _activeResistance;
        }
        set
        {
            _activeResistance = value;
        }
    }
    private double _activeResistance;

    /// <summary>
    /// <see cref="Макс_СечениеПроводника"/>
    /// </summary>
    [PropertyOrder(404)]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.Макс_СечениеПроводника,
        Category = PlatformLocalizationDictionary.ВариантыИсполнения,
        Name = "MaxCordS")]
    public double DbMaxCordS
    {
        get;
        set;
    }

    [PropertyOrder(500)]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.Модульный,
        Category = PlatformLocalizationDictionary.Справочно)]
    public bool DbIsModule
    {
        // This value is behind the IDbIsModuleProvider interface. DbModuleCount's filter is the
        // DbIsModule class.
        get;
        set;
    }

    /// <summary>
    /// Ширина в модулях S17.
    /// </summary>
    [PropertyOrder(501)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbIsModule))]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.Ширина_m,
        Category = PlatformLocalizationDictionary.Справочно)]
    public double DbModuleCount
    {
        get;
        set;
    }

    #region ICategoryProvider
    /// <summary>
    /// Made from the same Purpose and DbSeries that the grid shows, so changing either one changes
    /// the category.
    /// </summary>
    public override string Category
    {
        get
        {
            return StringUtils.CombineCategory(Purpose, DbSeries);
        }
    }
    #endregion

    #region IDbFiderGadget
    /// <summary>
    /// Same rule as NameNcu_OR_DbName: the name within the assembly if it is not empty, otherwise
    /// DbName.
    /// </summary>
    public string GetShortName()
    {
        if (!string.IsNullOrEmpty(NameConsistingOfNcu))
        {
            return NameConsistingOfNcu;
        }
        return DbName;
    }

    /// <summary>
    /// Does not depend on any instance state; it is the localized text of one fixed key.
    /// </summary>
    public string GetDefaultShortName()
    {
        return LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Пуск_);
    }

    /// <summary>
    /// CONTACTOR and RELAY are the only types with their own names, and every other value, STARTER
    /// included, gets the starter text. A relay shows its relay type when that is not empty, so
    /// CurrentRelayType "Thermal" gives "Thermal", while null or "" gives the localized relay text.
    /// </summary>
    public string FiderGadgetName => DbDeviceType switch
    {
        ElDeviceTypeEnum.CONTACTOR => LocalizationManager.Localize(ElsLocalizationDictionary.Contactor),
        ElDeviceTypeEnum.RELAY => CurrentRelayType is not null and { Length: > 0 } ? CurrentRelayType : LocalizationManager.Localize(WireCommonLocalizationDictionary.Relay),
        _ => LocalizationManager.Localize(ElsLocalizationDictionary.Starter)
    };
    #endregion

    #region IPropertyGridImageProvider Members

    /// <summary>
    /// Explicit interface member, reachable only through IPropertyGridImageProvider. It returns
    /// null when DbImageRef is null.
    /// </summary>
    IImageSource IPropertyGridImageProvider.PropertyGridImage
    {
        get { return DbImageRef?.Image; }
    }

    public event EventHandler PropertyGridImageChanged;
    /// <summary>
    /// The class never raises the event by itself. It fires only when this method is called, and
    /// only if a handler is attached.
    /// </summary>
    public void OnPropertyGridImageChanged(EventArgs e)
    {
        PropertyGridImageChanged?.Invoke(this, e);
    }

    #endregion

}
