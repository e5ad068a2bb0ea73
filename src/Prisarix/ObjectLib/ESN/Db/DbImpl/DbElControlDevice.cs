/*
 * Describes a control-device catalogue record as a sealed DbObject, whose attributed properties
 * the property grid, the database layer and the Evos product export each read through their own
 * attributes. The name, purpose, series and description fields come first, then electrical
 * parameters, environment ratings, installation and mounting choices, and dimensions. Purpose,
 * CurrentDeviceType, DbSeries and UserCategory are set through SetCategoryChangedValue and are
 * combined, in that order and followed by the base category, into the read-only Category. The
 * empty-object reference is held in a static property, so it is shared by every instance rather
 * than kept per record. The image shown in the grid comes from DbImageRef, but a change to it is
 * announced only when OnPropertyGridImageChanged is called.
 */
using Prisarix.ObjectLib.ESN.Db.Attributes;
namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using CAE.Db.Evos.Attributes;
using CAE.Db.Evos.EvosPropertySetters;
using CAE.Db.Evos.EvosPropertySetters.Catalog;
using CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using CAE.Db.Evos.Services.DbObjectExporters;
using CAE.Model.Localization;
using Controls.UI.PropertyPage.Editors;
using Data;
using Graphic.Db;
using Graphic.Interfaces;
using Kit;
using Kit.PropertyPage;
using Kit.Reflection;
using Localization;
using ObjectLib.ESN.Db.Attributes;
using ObjectLib.ESN.Db.ElsEnums;
using ObjectLib.ESN.Db.Model;
using ObjectLib.ESN.Db.Model.FiderGadgets;
using ObjectLib.WireCommon.Db.DbEnvironment;
using ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using ObjectLib.WireCommon.Db.Localization;
using Platform.Localization;
using Platform.PlatformIfaces;
using Reflection;
using Studio;
using Utils;
using Wpf.PropertyGrid.Editors;

/// <summary>
/// Описание: DbElControlDevice 
/// </summary>
[DataType(Name = "ElControlDevice", Text = ElsLocalizationDictionary.ПриборыУправления, Category = ElsLocalizationDictionary.ПриборыКонтроляИУчета)]
[CategoryOrders(PlatformLocalizationDictionary.Основное, 1, PlatformLocalizationDictionary.Параметры, 2, PlatformLocalizationDictionary.Окружающая_Среда, 3, PlatformLocalizationDictionary.Тип_установки, 4, PlatformLocalizationDictionary.Габариты, 5)]
[EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElControlDevice>))]
public sealed class DbElControlDevice : DbObject,
    IPropertyGridImageProvider,
    IDbFiderGadget,
    IUrlProvider,
    IDbGraphicProvider,
    IObjectWithDimensions,
    BrineRiaExplosionSafeProvider,
    IDbElDevice,
    IDbIsModuleProvider,
    IInstallationMountTypeProvider,
    IInstallationTypeProvider,
    IMountTypeProvider
{
    /// <summary>
    /// The text form of the record is its DbName alone, so two devices with the same name print
    /// identically.
    /// </summary>
    public override string ToString()
    {
        return DbName;
    }

    /// <summary>
    /// The short name is also just DbName, the same value ToString returns.
    /// </summary>
    public string GetShortName()
    {
        return DbName;
    }

    /// <summary>
    /// Stores the given object in the static EmptyObjRef, so the last call from any instance wins
    /// for all of them.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Локальный кэш пустых объектов
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    /// <summary>
    /// Returns a fixed localized label from the dictionary, independent of any field of this
    /// record.
    /// </summary>
    public string GetDefaultShortName()
    {
        return ElsLocalizationDictionary.ПК_.GetLocalizedString();
    }

    /// <summary>
    /// The feeder gadget name is the current device type, so it is null until CurrentDeviceType has
    /// been assigned.
    /// </summary>
    public string FiderGadgetName => CurrentDeviceType;

    /// <summary>
    /// Backing field for DbName; starts empty, so a fresh record prints as an empty string.
    /// </summary>
    private string _dbName = string.Empty;
    [PropertyOrder(99)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Наименование,
        Main = true,
        Name = "Name",
        Category = PlatformLocalizationDictionary.Основное)]

    [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
    public override string DbName
    {
        get => _dbName;
        set
        {
            _dbName = value;
            // The notification carries the name "Text", not "DbName", so only listeners watching
            // "Text" refresh when the name changes.
            InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
        }
    }

    /// <summary>
    /// Purpose is one of the four parts combined into Category, which is why its setter goes
    /// through SetCategoryChangedValue.
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Назначение,
        Category = PlatformLocalizationDictionary.Основное,
        TypeConverter = typeof(DbCurrentFieldValueListConverter<string>)
        )]
    public string Purpose
    {
        // The null check returns an empty string in place of null, so readers of Purpose,
        // including Category, never get null from it.
        get => _purpose ?? string.Empty;
        set =>SetCategoryChangedValue(ref _purpose, value);
    }

    private string _purpose = string.Empty;

    [PropertyOrder(101)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Серия,
        Name = "Series",
        Category = PlatformLocalizationDictionary.Основное
        )]
    [EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
    public string DbSeries
    {
        get => _dbSeries;
        // Like Purpose, the series is one of the inputs of Category, so it uses the same setter
        // helper.
        set => SetCategoryChangedValue(ref _dbSeries, value);
    }

    private string _dbSeries = string.Empty;

    /// <summary>
    /// The multiline editor is named twice: once through the WPF Editor attribute and once as
    /// EditorType on the data field. The field also caps the text at 4096 characters.
    /// </summary>
    [System.ComponentModel.Editor(typeof(MultilineEditor), typeof(System.Windows.FrameworkElement))]
    [PropertyOrder(102)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Описание,
        Name = "Description",
        Category = PlatformLocalizationDictionary.Основное,
        EditorType = typeof(Prisarix.Wpf.PropertyGrid.Editors.MultilineEditor),
        MaxLength = 4096)]
    public string DbDescription { get; set; } = string.Empty;

    [PropertyOrder(103)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Обозначение_документации,
        Name = "SpecDescription",
        Category = PlatformLocalizationDictionary.Основное)]
    [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
    public string DbSpecDescription { get; set; } = string.Empty;

    /// <summary>
    /// Order 500 is shared with DbIsModule, but this property sits in its own classification
    /// category.
    /// </summary>
    [PropertyOrder(500)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Код_классификатора,
        Category = PlatformLocalizationDictionary.Классификация)]
    public string DbClassificatorCode { get; set; } = string.Empty;

    [PropertyOrder(104)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Нормативный_документ,
        Name = "DbDocument",
        Category = PlatformLocalizationDictionary.Основное)]
    [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
    public string DbDocument { get; set; } = string.Empty;


    /// <summary>
    /// Manufacturer code, manufacturer and site are nullable, unlike the name fields, so exporters
    /// and the grid may receive null for them.
    /// </summary>
    [PropertyOrder(106)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Код_изготовителя,
        Name = "Code",
        Category = PlatformLocalizationDictionary.Основное
    )]
    [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
    public string? DbCode { get; set; }

    /// <summary>
    /// The data-field attribute limits this code to the Electrica application type and the EvviVel
    /// CAD platform.
    /// </summary>
    [PropertyOrder(107)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Код_для_синхронизации_с_ЭТМ,
        Category = PlatformLocalizationDictionary.Основное,
        Application = new[] { ApplicationTypeEnum.Electrica },
        CadPlatform = CadPlatform.EvviVel)]
    public string? EtmCode { get; set; }

    [PropertyOrder(108)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Производитель,
        Name = "Manufacturer",
        Category = PlatformLocalizationDictionary.Основное
    )]
    [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
    public string? DbManufacturer { get; set; }

    [PropertyOrder(109)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Производитель_Сайт,
        Name = "Url",
        Category = PlatformLocalizationDictionary.Основное,
        Description = PlatformLocalizationDictionary.Ссылка_на_сайт_производителя,
        EditorType = typeof(UrlEditor)
    )]
    [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
    public string? Url { get; set; }

    /// <summary>
    /// Reference to a shared 3D graphic record; it may be null, and the grid offers a reset item
    /// for it.
    /// </summary>
    [PropertyOrder(110)]
    [DataFieldParent(
        Text = PlatformLocalizationDictionary.Трехмерный_вид,
        Category = PlatformLocalizationDictionary.Основное,
        HasResetMenuItem = true
    )]
    public DbGraphic? DbGraphicRef { get; set; }

    /// <summary>
    /// Marked as the main image; this is the reference PropertyGridImage reads.
    /// </summary>
    [PropertyOrder(120)]
    [DataOldImageFieldName("DbImage")]
    [DataFieldParent(
        Text = PlatformLocalizationDictionary.Изображение,
        Category = PlatformLocalizationDictionary.Основное,
        MainImage = true,
        HasResetMenuItem = true
    )]
    public DbImages? DbImageRef { get; set; }

    /// <summary>
    /// The schematic is a second image reference with MainImage false, so the grid image never
    /// comes from it.
    /// </summary>
    [PropertyOrder(121)]
    [DataFieldParent(
        Text = CaeModelLocalizationDictionary.Схема,
        Category = PlatformLocalizationDictionary.Основное,
        MainImage = false)]
    public DbImages? DbShemeRef { get; set; }

    /// <summary>
    /// Exposes DbGraphicRef through the IDbGraphic interface; it is null whenever no 3D view is
    /// attached.
    /// </summary>
    public IDbGraphic? Db3dView => DbGraphicRef;

    /// <summary>
    /// A new record starts with a nominal voltage of 220, while current and power loss start at
    /// zero.
    /// </summary>
    [PropertyOrder(200)]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.Номинальное_напряжение,
        Name = "DbVoltage",
        Category = PlatformLocalizationDictionary.Параметры
    )]
    public double DbVoltage { get; set; } = 220;


    [PropertyOrder(201)]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.Номинальный_ток,
        Name = "DbInom",
        Category = PlatformLocalizationDictionary.Параметры
    )]
    public double DbInom { get; set; }

    [PropertyOrder(202)]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ПотериМощности_Вт,
        Name = "DbPower",
        Category = PlatformLocalizationDictionary.Параметры
    )]
    public double DbPowerLost { get; set; }

    /// <summary>
    /// The backing field starts as null; the null! only silences the nullable warning. Reads before
    /// the first assignment therefore yield null in CurrentDeviceType, FiderGadgetName and
    /// Category.
    /// </summary>
    private string _currentDeviceType = null!;
    [PropertyOrder(203)]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ТипАппарата,
        Category = PlatformLocalizationDictionary.Параметры,
        TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
    [DataOldPrimitiveTableFieldName("PrevDeviceType", "CurrentDeviceType", "DeviceType")]
    public string CurrentDeviceType
    {
        get => _currentDeviceType;
        // The device type feeds Category second, after Purpose, so it is set through the same
        // helper.
        set => SetCategoryChangedValue(ref _currentDeviceType, value);
    }

    /// <summary>
    /// Like the device type, the user subgroup starts as null, and it is the last own part passed
    /// into Category.
    /// </summary>
    private string _userCategory = null!;
    /// <summary>
    /// Пользовательская подгруппа
    /// </summary>
    [PropertyOrder(204)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Подгруппа,
        Category = PlatformLocalizationDictionary.Параметры
    )]
    public string UserCategory
    {
        get => _userCategory;
        set => SetCategoryChangedValue(ref _userCategory, value);
    }

    #region Env

    [PropertyOrder(299)]
    [DataFieldParent(
        Text = WireCommonLocalizationDictionary.СтепеньЗащиты,
        Category = PlatformLocalizationDictionary.Окружающая_Среда,
        HasResetMenuItem = true
    )]
    [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter), false)]
    public SafeDegree SafeDegree { get; set; }

    [PropertyOrder(300)]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.Степень_защиты_от_механических_воздействий_по_группам,
        AllowFilter = true,
        Category = PlatformLocalizationDictionary.Окружающая_Среда,
        DefaultValue = "-",
        TypeConverter = typeof(SafeDegreeIkTypeValueListConverter)
    )]
    [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter), false)]
    public string SafeDegreeIk { get; set; } = null!;

    [PropertyOrder(301)]
    [DataFieldPrimitive(
        Name = "IsExplSafe",
        Text = WireCommonLocalizationDictionary.Исполнение_барьера,
        Category = PlatformLocalizationDictionary.Окружающая_Среда,
        DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO
    )]
    [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter), false)]
    public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

    /// <summary>
    /// The dynamic filter decides when the grid shows this explosion-safety level, based on the
    /// explosion-safe setting above it.
    /// </summary>
    [PropertyOrder(302)]
    [DynamicPropertyFilter(typeof(ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
    [DataFieldParent(
        Text = WireCommonLocalizationDictionary.Морской_НК_Р_М_ИС_ТФ_ВО_ГОСТ_Р,
        Category = PlatformLocalizationDictionary.Окружающая_Среда,
        HasResetMenuItem = true
    )]
    [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter), false)]
    public ExplodeSafeLevel ExplodeLevel { get; set; }

    [PropertyOrder(303)]
    [DataFieldParent(
        Text = WireCommonLocalizationDictionary.Климатическое_исполнение,
        Category = PlatformLocalizationDictionary.Окружающая_Среда,
        HasResetMenuItem = true
    )]
    [EvosProperty(typeof(EvosClimateMakingPropertySetter), false)]
    public ClimateTable Climate { get; set; }


    #endregion Env
    #region Dimensions

    /// <summary>
    /// Mass is kept as a nullable string rather than a number and is listed under the environment
    /// category, not the dimensions.
    /// </summary>
    [PropertyOrder(304)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Масса_кг,
        Category = PlatformLocalizationDictionary.Окружающая_Среда)]
    [EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
    public string? Mass { get; set; }

    /// <summary>
    /// The default value, the field initializer and the value converter all use InsideShell as the
    /// starting installation type.
    /// </summary>
    [PropertyOrder(400)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Тип_установки,
        Category = PlatformLocalizationDictionary.Тип_установки,
        DefaultValue = ElInstallationType.InsideShell,
        TypeConverter = typeof(InstallationTypeValuesProvider)
    )]
    public ElInstallationType InstallationType
    {
        get => _installationType;
        set
        {
            // OnApparatus is silently ignored: if the value is InsideShell and OnApparatus is
            // assigned, it stays InsideShell. Only the other enum values replace it.
            if (value != ElInstallationType.OnApparatus)
            {
                _installationType = value;
            }
        }
    }
    private ElInstallationType _installationType = ElInstallationType.InsideShell;

    /// <summary>
    /// Supplies the grid's drop-down for InstallationType, limiting the choices to the two values
    /// the setter accepts for this device.
    /// </summary>
    private sealed class InstallationTypeValuesProvider : ValueListConverter<object, ElInstallationType>
    {
        /// <summary>
        /// Builds a new two-item list on each call, ignoring the object passed in, so every device
        /// gets the same choices.
        /// </summary>
        protected override List<ElInstallationType> GetValues(object obj)
        {
            return new List<ElInstallationType>
                {ElInstallationType.InsideShell, ElInstallationType.ToFacade};
        }
    }

    /// <summary>
    /// The mount type starts as rail mounting, both as the field default and in the initializer,
    /// and a filter controls when it is shown.
    /// </summary>
    [PropertyOrder(401)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeInsideShell))]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.Тип_монтажа,
        Category = PlatformLocalizationDictionary.Тип_установки,
        DefaultValue = ElControlRegisterDeviceMountType.MOUNT_RAIL
    )]
    public ElControlRegisterDeviceMountType MountType { get; set; } = ElControlRegisterDeviceMountType.MOUNT_RAIL;

    /// <summary>
    /// The rail type is a flags enum edited with FlagedEnumEditor, so several rail sizes can be set
    /// at once. It starts at the 27x15 size.
    /// </summary>
    [PropertyOrder(402)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.MountTypeIsRailInstalledInsideShell))]
    [System.ComponentModel.Editor(typeof(FlagedEnumEditor), typeof(System.Windows.FrameworkElement))]
    [DataOldMountRailField("RailMountType")]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ТипМонтажнойРейки,
        Category = PlatformLocalizationDictionary.Тип_установки,
        DefaultValue = ElMountRailType.SIZE_27X15
    )]
    public ElMountRailType RailMountTypeFlagged { get; set; } = ElMountRailType.SIZE_27X15;

    /// <summary>
    /// Declared before the module fields but ordered at 502, so in the grid it appears after
    /// DbModuleCount (501) and before Height (503).
    /// </summary>
    [PropertyOrder(502)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeInsideShell))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ГабаритныйТип,
        Category = PlatformLocalizationDictionary.Габариты,
        DefaultValue = ElDimensionType.Parallelepiped
    )]
    public ElDimensionType DimensionType { get; set; } = ElDimensionType.Parallelepiped;

    /// <summary>
    /// Whether the device is modular; DbModuleCount's filter depends on this value together with
    /// the installation type.
    /// </summary>
    [PropertyOrder(500)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeInsideShell))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.Модульный,
        Category = PlatformLocalizationDictionary.Габариты
    )]
    public bool DbIsModule { get; set; }

    /// <summary>
    /// The module count is a double, so fractional counts are stored as entered.
    /// </summary>
    [PropertyOrder(501)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbIsModuleAndInstallationTypeInsideShell))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.КоличествоМодулей18мм_Шт,
        Category = PlatformLocalizationDictionary.Габариты
    )]
    public double DbModuleCount { get; set; }

    /// <summary>
    /// Height, Width, Diameter and Depth describe the body as a whole. The filters attached to each
    /// decide which of them the grid shows for a given dimension type.
    /// </summary>
    [PropertyOrder(503)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DimensionTypeParallepipedInsideShell))]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Высота_Мм,
        Name = "Height",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]
    public double Height { get; set; }

    [PropertyOrder(504)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DimensionTypeParallepipedInsideShell))]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Ширина_Мм,
        Name = "Width",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]
    public double Width { get; set; }

    [PropertyOrder(505)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DimensionTypeCylinderInsideShell))]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.Диаметр_Мм,
        Name = "Diameter",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    [EvosProperty(typeof(EvosDimensionsDiameterPropertySetter), false)]
    public double Diameter { get; set; }

    [PropertyOrder(506)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeInsideShell))]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Глубина_Мм,
        Name = "Depth",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
    public double Depth { get; set; }

    /// <summary>
    /// When the device is mounted on a facade, its outline is split into a facade part and an inner
    /// part. Each part has its own dimension-type selector, starting at Parallelepiped, and its own
    /// height, width, diameter and depth.
    /// </summary>
    [PropertyOrder(507)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeToFacade))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ГабаритныйТипФасаднойЧасти,
        Category = PlatformLocalizationDictionary.Габариты,
        DefaultValue = ElDimensionType.Parallelepiped
    )]
    public ElDimensionType FacadeDimensionType { get; set; } = ElDimensionType.Parallelepiped;

    [PropertyOrder(508)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeToFacadeDimensionTypeParallepiped))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ВысотаФасаднойЧасти_Мм,
        Name = "FacadeHeight",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    public double FacadeHeight { get; set; }

    [PropertyOrder(509)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeToFacadeDimensionTypeParallepiped))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ШиринаФасаднойЧасти_Мм,
        Name = "FacadeWidth",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    public double FacadeWidth { get; set; }

    [PropertyOrder(510)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeToFacadeDimensionTypeCylinder))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ДиаметрФасаднойЧасти_Мм,
        Name = "FacadeDiameter",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    public double FacadeDiameter { get; set; }

    [PropertyOrder(511)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeToFacade))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ГлубинаФасаднойЧасти_Мм,
        Name = "FacadeDepth",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    public double FacadeDepth { get; set; }

    /// <summary>
    /// The inner part's type is independent of FacadeDimensionType, so one part can be a cylinder
    /// while the other is a box.
    /// </summary>
    [PropertyOrder(512)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeToFacade))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ГабаритныйТипВнутреннейЧасти,
        Category = PlatformLocalizationDictionary.Габариты,
        DefaultValue = ElDimensionType.Parallelepiped
    )]
    public ElDimensionType InnerDimensionType { get; set; } = ElDimensionType.Parallelepiped;

    [PropertyOrder(513)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InnerDimensionTypeParallepipedInstalledToFacade))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ВысотаВнутреннейЧасти_Мм,
        Name = "InnerHeight",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    public double InnerHeight { get; set; }

    [PropertyOrder(514)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InnerDimensionTypeParallepipedInstalledToFacade))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ШиринаВнутреннейЧасти_Мм,
        Name = "InnerWidth",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    public double InnerWidth { get; set; }

    [PropertyOrder(515)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InnerDimensionTypeCylinderInstalledToFacade))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ДиаметрВнутреннейЧасти_Мм,
        Name = "InnerDiameter",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    public double InnerDiameter { get; set; }

    [PropertyOrder(516)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.InstallationTypeToFacade))]
    [DataFieldPrimitive(
        Text = ElsLocalizationDictionary.ГлубинаВнутреннейЧасти_Мм,
        Name = "InnerDepth",
        Category = PlatformLocalizationDictionary.Габариты
    )]
    public double InnerDepth { get; set; }

    #endregion Dimensions
    #region Execution

    /// <summary>
    /// Category is computed on every read from Purpose, CurrentDeviceType, DbSeries, UserCategory
    /// and then base.Category, passed to StringUtils.CombineCategory in that order. It has no
    /// setter, so it changes only through those inputs.
    /// </summary>
    [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
    public override string Category =>
        StringUtils.CombineCategory(Purpose, CurrentDeviceType, DbSeries, UserCategory, base.Category);

    /// <summary>
    /// Returns the image held by DbImageRef, or null when no image record is attached.
    /// </summary>
    Kit.ImageContainer.IImageSource? IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

    /// <summary>
    /// Assigning DbImageRef does not raise this event by itself, because that property is a plain
    /// auto-property.
    /// </summary>
    public event EventHandler? PropertyGridImageChanged;

    /// <summary>
    /// Raises PropertyGridImageChanged with this record as sender. The null-conditional call makes
    /// it a no-op when nobody has subscribed.
    /// </summary>
    public void OnPropertyGridImageChanged(EventArgs e)
    {
        PropertyGridImageChanged?.Invoke(this, e);
    }

    #endregion
}
