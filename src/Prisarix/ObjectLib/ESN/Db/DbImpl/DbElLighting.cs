/*
 * Holds one catalog record for a light fixture: its description, supply, lamp, photometric,
 * protection and dimension data. Each property's attributes define how it is stored, shown in the
 * property grid and exported as an Evos product. Several values are computed on read rather than
 * stored. NominalPower, DbLighting and TotalFlux take their values either from the fixture's own
 * fields or from the chosen Lamp, depending on LampExistance. CurvePmContent splits an optional
 * file-name header off the curve text, and CurvePm parses that text lazily and caches it until the
 * content changes. Length, Width and Height are remapped to Diameter for round shapes, and
 * Category joins UserCategory and DbSeries.
 */
using System.ComponentModel;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Graphic;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit;
using Prisarix.Kit.Editors;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.DbConverters;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiltrationMethods;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.KCC;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.PM;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using static Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

/// <summary>
/// Освещение
/// </summary>
[DbConverter(typeof(DbElLampSizeConverter))]
[DataType(Name = "ElLighting", Text = WireCommonLocalizationDictionary.ОсвещениеPascal, Category = ElsLocalizationDictionary.Электроприемники_Светильники, MenuProvider = typeof(DbElLightingMenuProvider))]
[EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElLighting>))]
public sealed class DbElLighting : DbObject, IDbGraphicProvider, IObjectWithDimensions, ILightingCalcInfo, IDbIdProvider, IPropertyGridImageProvider, IUrlProvider, ISocleProvider, IDbElLighting, BrineRiaExplosionSafeProvider
{
    /// <summary>
    /// Наименование
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.НаименованиеPascal, Category = PlatformLocalizationDictionary.ОбщиеPascal, Main = true)]
    [Property(Text = PlatformLocalizationDictionary.НаименованиеPascal, Category = PlatformLocalizationDictionary.ОбщиеPascal)]
    [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
    public override string DbName { get; set; }

    /// <summary>
    /// Разбивка каталога по разделам (промышленные, коммерческие, уличные и т.д.)
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.РазбивкаКаталогаPascal, Category = PlatformLocalizationDictionary.ОбщиеPascal,
        Description = ElsLocalizationDictionary.ПозволяетРазбитьСветильникиПоРазделам_промышленные_коммерческие_уличныеИТ_д__,
        TypeConverter =typeof(DbCurrentFieldValueListConverter<string>))]
    [Property(Text = PlatformLocalizationDictionary.РазбивкаКаталогаPascal, Category = PlatformLocalizationDictionary.ОбщиеPascal,
        Description = ElsLocalizationDictionary.ПозволяетРазбитьСветильникиПоРазделам_промышленные_коммерческие_уличныеИТ_д__)]
    public string UserCategory
    {
        // Reads the backing field directly, so it returns null until a value is assigned.
        get => _userCategory;
        // Assignment goes through the base helper SetCategoryChangedValue instead of a plain field
        // write. DbSeries and Lamp use the same helper, and Category is built from this value
        // together with DbSeries.
        set => SetCategoryChangedValue(ref _userCategory, value);
    }

    /// <summary>
    /// Серия
    /// </summary>
    [PropertyOrder(102)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.СерияPascal, Name = "Series", Category = PlatformLocalizationDictionary.ОбщиеPascal,
        TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
    [EvosProperty(typeof(EvosProductSeriesPropertySetter))]
    public string DbSeries
    {
        // Returns the empty string until a series is assigned, because the backing field is
        // initialised to string.Empty.
        get => _dbSeries;
        // Goes through the same base helper as UserCategory, since Category is derived from both
        // values.
        set => SetCategoryChangedValue(ref _dbSeries, value);
    }

    /// <summary>
    /// Отобразить все доступные серии
    /// </summary>
    public Type SeriesTable => typeof(DbElLighting);

    /// <summary>
    /// Условие отбора серий
    /// </summary>
    public bool SeriesFilter(DbElLighting lighting) => true;
    /// <summary>
    /// Отобразить все доступные серии
    /// </summary>
    public string SeriesField => "Series";

    /// <summary>
    /// Описание для спецификации
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.ОписаниеДляСпецификацииPascal)]
    public string DbSpecDescriptionOrDbName => string.IsNullOrEmpty(DbSpecDescription) ? DbName : DbSpecDescription;

    /// <summary>
    /// Описание
    /// </summary>
    [PropertyOrder(103)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОписаниеPascal, Name = "Description", Category = PlatformLocalizationDictionary.ОбщиеPascal, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
    [Editor(typeof(MultilineEditor), typeof(FrameworkElement))]
    public string DbDescription { get; set; } = string.Empty;

    /// <summary>
    /// Описание для спецификации
    /// </summary>
    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОписаниеДляСпецификацииPascal, Name = "SpecDescription", Category = PlatformLocalizationDictionary.ОбщиеPascal, MaxLength = 4096)]
    [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter))]
    public string DbSpecDescription { get; set; } = string.Empty;

    /// <summary>
    /// Код по классификатору
    /// </summary>
    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодPascal, Category = PlatformLocalizationDictionary.КлассификаторPascal)]
    public string DbClassificatorCode { get; set; } = string.Empty;

    /// <summary>
    /// Обозначение
    /// </summary>
    [PropertyOrder(106)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОбозначениеPascal, Name = "Code", Category = PlatformLocalizationDictionary.ОбщиеPascal)]
    [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
    public string DbCode { get; set; }

    /// <summary>
    /// Обозначение для ETM
    /// </summary>
    [PropertyOrder(107)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОбозначениеДляETMPascal, Category = PlatformLocalizationDictionary.ОбщиеPascal, Application = new[] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
    public string EtmCode { get; set; }

    ///<summary>
    /// Нормативный документ
    ///</summary>
    [PropertyOrder(105)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.НормативныйДокументPascal, Name = "DbDocument", Category = PlatformLocalizationDictionary.ОбщиеPascal)]
    [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter))]
    public string DbDocument { get; set; } = string.Empty;

    /// <summary>
    /// Производитель
    /// </summary>
    [PropertyOrder(108)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ПроизводительPascal, Category = PlatformLocalizationDictionary.ОбщиеPascal)]
    [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
    public string Manufacturer { get; set; }

    /// <summary>
    /// Интернет ссылка
    /// </summary>
    [PropertyOrder(109)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ИнформацияPascal, Name = "Url", Category = PlatformLocalizationDictionary.ОбщиеPascal, 
        Description = PlatformLocalizationDictionary.ИнтернетССылкаНаInfoВерсиюОтделаИЗаменяемогоКомпонента,
        EditorType = typeof(UrlEditor))]
    [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter))]
    public string Url { get; set; }

    /// <summary>
    /// ЗD Вид
    /// </summary>
    [PropertyOrder(110)]
    [DataFieldParent(Text = PlatformLocalizationDictionary.Вид3DPascal, Category = PlatformLocalizationDictionary.ОбщиеPascal, HasResetMenuItem = true)]
    public DbGraphic DbGraphicRef { get; set; }
    /// <summary>
    /// Returns the same object as DbGraphicRef, typed as IDbGraphic. It is null when no 3D view is
    /// assigned.
    /// </summary>
    public IDbGraphic Db3dView => DbGraphicRef;

    /// <summary> Изображение </summary>
    [PropertyOrder(120)]
    [DataOldImageFieldName("DbImage")]
    [DataFieldParent(Text = PlatformLocalizationDictionary.ИзображениеPascal, Category = PlatformLocalizationDictionary.ОбщиеPascal, MainImage = true, HasResetMenuItem = true)]
    public DbImages DbImageRef { get; set; }

    /// <summary>
    /// Тип светового прибора
    /// </summary>
    [PropertyOrder(190)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.Тип_светового_прибора, Category = PlatformLocalizationDictionary.ПриложениеPascal)]
    [DataOldLighingEmergencyPowerBlockField("HasEmergencyPowerBlock")]
    public ElLightingPurpouse LightingPurpouse { get; set; }

    /// <summary>
    /// Время работы в аварийном режиме,ч
    /// </summary>
    [PropertyOrder(191)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.Время_работы_в_аварийном_режиме_ч, Category = PlatformLocalizationDictionary.ПриложениеPascal)]
    [DynamicPropertyFilter(typeof(LightPurpouseEmergencyOrSign))]
    [EvosProperty(typeof(EvosEmergencyWorkTimePropertySetter))]
    public double EmergancyWorkTime { get; set; }

    /// <summary>
    /// Расстояние распознавания,м
    /// </summary>
    [PropertyOrder(192)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.Расстояние_распознавания_м, Category = PlatformLocalizationDictionary.ПриложениеPascal)]
    [DynamicPropertyFilter(typeof(LightingPurpouseSign))]
    public double EmergancySeeDistance { get; set; }

    /// <summary>
    /// Минимальная яркость,кд/м2
    /// </summary>
    [PropertyOrder(193)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.Минимальная_яркость_кд_м2, Category = PlatformLocalizationDictionary.ПриложениеPascal)]
    [DynamicPropertyFilter(typeof(LightingPurpouseSign))]
    public double EmergancyMinLux { get; set; }

    /// <summary>
    /// Средняя яркость,кд/м2
    /// </summary>
    [PropertyOrder(194)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.Средняя_яркость_кд_м2, Category = PlatformLocalizationDictionary.ПриложениеPascal)]
    [DynamicPropertyFilter(typeof(LightingPurpouseSign))]
    public double EmergancyAverageLux { get; set; }

    /// <summary>
    /// Установленная мощность с учетом ламп и потерь в ПРА
    /// </summary>
    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Мощность, DefaultValue = 0.0, Category = PlatformLocalizationDictionary.ПриложениеPascal, ReadOnly = true)]
    [EvosProperty(typeof(EvosLightingInstalledPowerPropertySetter))]
    public double NominalPower
    {
        // With built-in light sources (UNEXIST) the entered DbNominalPower is used. Otherwise the
        // power is lamp power times lamp count plus the ballast loss, and it is 0 when no lamp is
        // chosen. Example: Lamp.Power 36, LampCount 2, PraPower 8 gives 36*2+8 = 80.
        get => LampExistance == LampExistance.UNEXIST
            ? DbNominalPower
            : Lamp is null ? 0 : Lamp.Power * LampCount + PraPower;
        // The setter discards every assigned value, so the property always reports the computed
        // power no matter what is loaded or edited.
        set { }
    }

    /// <summary>
    /// Потери в ПРА
    /// </summary>
    [PropertyOrder(202)]
    [DynamicPropertyFilter(typeof(LampExist))]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.ПотериВПРА_Вт, DefaultValue = 0.0, Category = PlatformLocalizationDictionary.ПриложениеPascal)]
    public double PraPower { get; set; }

    /// <summary>
    /// Holds 0 until the setter first runs, so the getter can return 0 even though the setter never
    /// stores 0.
    /// </summary>
    private double _efficiency;
    /// <summary>
    /// Световой КПД
    /// </summary>
    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.CветовойКПД_О_е_, DefaultValue = 0.0, Category = PlatformLocalizationDictionary.ПриложениеPascal)]
    [DynamicPropertyFilter(typeof(LightingPurpouseNotSign))]
    public double Efficiency
    {
        // Returns the clamped stored value without further checks.
        get => _efficiency;
        // A value outside the range (0, 1] is replaced by 1. Example: 0.85 is kept, while 0, -0.2
        // and 1.2 all become 1.
        set => _efficiency = value > 1.0 || value <= 0.0 ? 1 : value;
    }

    /// <summary>
    /// Holds 0 until the setter first runs, and the setter never stores a value below 0.01.
    /// </summary>
    private double _powerCoef;
    /// <summary>
    /// Коэффициент мощности
    /// </summary>
    [PropertyOrder(204)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.CosцPascal, DefaultValue = 0.0, Category = PlatformLocalizationDictionary.ПриложениеPascal)]
    [EvosProperty(typeof(EvosLightingPowerFactorPropertySetter))]
    public double PowerCoef
    {
        // Returns the stored power factor, which is 1 whenever the last assignment was out of
        // range.
        get => _powerCoef;
        // A value below 0.01 or above 1.0 is replaced by 1. Example: 0.95 is kept, while 0.005 and
        // 1.3 both become 1.
        set => _powerCoef = value > 1.0 || value < 0.01 ? 1 : value;
    }

    /// <summary>
    /// Starts as null. While it is null or empty, Category is just DbSeries.
    /// </summary>
    string _userCategory;

    /// <summary>
    /// Starts as string.Empty, so Category is empty while neither the category nor the series has
    /// been set.
    /// </summary>
    string _dbSeries = string.Empty;

    /// <summary>
    /// Напряжение
    /// </summary>
    [PropertyOrder(200)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Напряжение, Category = PlatformLocalizationDictionary.ПриложениеPascal)]
    [EvosProperty(typeof(EvosLightingVoltagePropertySetter))]
    public double Voltage { get; set; } = 220;

    /// <summary>
    /// Наличие ламп как отдельного типового конструктива изделия.
    /// Если лампы (например, светодиоды) встроены в  светильник и поставляются с ним как целый конструкт изделия, то
    /// необходимо задать Тип Лампы как часть конструкции.
    /// </summary>
    [PropertyOrder(200)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.КонструкцияИсточникаСвета, DefaultValue = LampExistance.EXIST, Category = ElsLocalizationDictionary.ПараметрыЛамп,
        Description = ElsLocalizationDictionary.НаличиеЛампКакОтдельногоТиповогоКонструктиваИзделия_ЕслиЛампы_напримерСветодиоды_ВстроеныВСветильникИПоставляютсяСНимКакЦельныйКонструктивИзделия_ТоНеобходимоЗадатьТип_ЛампыКакЧастьКонструкции)]
    public LampExistance LampExistance { get; set; }

    /// <summary>
    /// Always reports one phase. The value cannot be edited and serves only as an exported fixed
    /// value.
    /// </summary>
    [EvosProperty(typeof(EvosLightingPhaseCountPropertySetter))]
    public int LightingPhaseCount => 1;

    /// <summary>
    /// Количество пусковых тиристоров
    /// </summary>
    [EvosProperty(typeof(EvosLightingKStartPropertySetter))]
    public int LightingKstart => 1;

    /// <summary>
    /// Initialised once per instance with the localized incandescent-lamp text, in the culture
    /// active when the object is created. It is what DbLighting returns for built-in sources until
    /// a value is assigned.
    /// </summary>
    string _sourceOfLight = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ЛампаВНакаливанииPascal);

    /// <summary>
    /// Тип источника света
    /// </summary>
    [PropertyOrder(201)]
    [DynamicPropertyFilter(typeof(UnexistLamp))]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТипИсточникаСвета, Category = ElsLocalizationDictionary.ПараметрыЛамп, DefaultValue = "СД", Description = WireCommonLocalizationDictionary.ВыбратьИзКаталогаТипИсточникаСвета, TypeConverter = typeof(EnvironmentLightingTypeValueListConverter))]
    [DataOldEnumFieldName("DbLightingType", typeof(EnvironmentLightingTypeEnumConverter))]
    public string DbLighting
    {
        // When lamps exist as a separate part, the type comes from the chosen lamp, or the
        // localized "unknown" text if none is set. The stored value is returned only when lamps
        // are part of the fixture.
        get => LampExistance == LampExistance.UNEXIST ? _sourceOfLight : Lamp is null ? LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.НеизвестноPascal) : Lamp.LampsType;
        // Always stores the value, even when the getter currently takes the type from Lamp. The
        // stored value reappears if LampExistance is later switched to UNEXIST.
        set => _sourceOfLight = value;
    }

    /// <summary>
    /// Установленная мощность
    /// </summary>
    [PropertyOrder(202)]
    [DynamicPropertyFilter(typeof(UnexistLamp))]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Мощность, Category = ElsLocalizationDictionary.ПараметрыЛамп)]
    public double DbNominalPower { get; set; }

    /// <summary>
    /// Световой поток
    /// </summary>
    [PropertyOrder(203)]
    [DynamicPropertyFilter(typeof(UnexistLamp))]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.СветовойПоток_Лм, Category = ElsLocalizationDictionary.ПараметрыЛамп)]
    public double LightFlux { get; set; }

    /// <summary>
    /// Световой поток в аварийном режиме
    /// </summary>
    [PropertyOrder(204)]
    [DynamicPropertyFilter(typeof(LampUnexistAndLightingPurpouseEmergencyLight))]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.Световой_поток_в_аварийном_режиме_лм, Category = ElsLocalizationDictionary.ПараметрыЛамп)]
    [EvosProperty(typeof(EvosEmergencyLightFluxPropertySetter))]
    public double LightEmergencyFlux { get; set; }

    /// <summary>
    /// Тип цоколя
    /// </summary>
    [PropertyOrder(205)]
    [DynamicPropertyFilter(typeof(LampExist))]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТипЦоколя, Category = ElsLocalizationDictionary.ПараметрыЛамп, DefaultValue = ElLampSocleEnum.SOCLE_NO)]
    public ElLampSocleEnum Socle { get; set; } = ElLampSocleEnum.SOCLE_NO;

    /// <summary>
    /// Тип используемых ламп
    /// </summary>
    [PropertyOrder(208)]
    [DynamicPropertyFilter(typeof(LampExist))]
    [DataFieldParent(Text = ElsLocalizationDictionary.ТипИспользуемыхЛамп, Category = ElsLocalizationDictionary.ПараметрыЛамп, AllowFilter = true)]
    [CompatibleObjectFilter(typeof(DbElLightingLampCompatibleFilter))]
    public ElLamp Lamp
    {
        // Null means no lamp has been chosen. NominalPower and TotalFlux then give 0, and
        // DbLighting gives the localized "unknown" text.
        get => _lamp;
        // Goes through the same base helper as UserCategory and DbSeries.
        set => SetCategoryChangedValue(ref _lamp, value);
    }
    /// <summary>
    /// Backing field for Lamp. It is only read when LampExistance is not UNEXIST.
    /// </summary>
    ElLamp _lamp;

    /// <summary>
    /// Количество ламп
    /// </summary>
    [PropertyOrder(209)]
    [DynamicPropertyFilter(typeof(LampExist))]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоличествоЛамп, Category = ElsLocalizationDictionary.ПараметрыЛамп)]
    public int LampCount { get; set; }

    /// <summary>
    /// Количество ламп в аварийном режиме
    /// </summary>
    [PropertyOrder(210)]
    [DynamicPropertyFilter(typeof(LampExistAndLightingPurpouseEmergencyLight))]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.Количество_ламп_в_аварийном_режиме, Category = ElsLocalizationDictionary.ПараметрыЛамп)]
    public int EmergancyLampCount { get; set; }

    /// <summary>
    /// Таблица Ки
    /// </summary>
    [DataOldKccFieldName("CurveFile")]
    [PropertyOrder(209)]
    [DynamicPropertyFilter(typeof(LightingPurpouseNotSign))]
    [DataFieldParent(Text = ElsLocalizationDictionary.ТаблицаКи, Category = PlatformLocalizationDictionary.ПриложениеPascal)]
    public DbLtKiTable KiTable { get; set; }

    /// <summary>
    /// Holds only the curve data. Any "{CURVE_FILENAME=...}" header is removed by the setter before
    /// storing.
    /// </summary>
    string _curvePmContent;

    /// <summary>
    /// Полярная КСС
    /// </summary>
    [DataFieldPrimitive(Visible = false)]
    public KccTypeEnum KccPmType { get; set; }

    /// <summary>
    /// Содержимое файла с кривой КСС
    /// </summary>
    [PropertyOrder(208)]
    [CustomExcelImportStrategy(typeof(KccExcelImportStrategy))]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.КСС_точечныйМетод_, EditorType = typeof(SelectObjectEditor<CurvePmContentSelector>), Category = PlatformLocalizationDictionary.ПриложениеPascal, TypeConverter = typeof(KccPmConverter))]
    [DynamicPropertyFilter(typeof(LightingPurpouseNotSign))]
    public string CurvePmContent
    {
        // Returns the stored text without the file-name header.
        get => _curvePmContent;
        // Every assignment clears the cached parse in _curvePm, so the next CurvePm read parses
        // the new text.
        set
        {
            // A value with the header prefix carries the source file name ahead of the curve data.
            // The prefix "{CURVE_FILENAME=" is 16 characters long, and the name is expected to end
            // at the first closing brace.
            if (value != null && value.StartsWith("{CURVE_FILENAME="))
            {
                // Takes the text between offset 16 and the first "}". Example:
                // "{CURVE_FILENAME=lamp.ies}DATA" gives KccFileName "lamp.ies".
                KccFileName = value.Substring(16, value.IndexOf("}") - 16);
                // Keeps only what follows the first "}". For the same example that is "DATA".
                _curvePmContent = value.Substring(value.IndexOf("}") + 1);
                _curvePm = null;

                // A file name ending in "IES", compared in upper case, selects Ies. Any other
                // ending, "ldt" included, selects Ldt.
                KccPmType = KccFileName.ToUpper().EndsWith("IES") ? KccTypeEnum.Ies : KccTypeEnum.Ldt;
            }
            else
            {
                // Plain text without a header, including null, is stored as is. KccFileName and
                // KccPmType keep their earlier values.
                _curvePmContent = value;
                // Drops the cached parse so it no longer reflects the previous content.
                _curvePm = null;
            }
        }
    }

    /// <summary>
    /// Имя файла с кривой КСС
    /// </summary>
    [DataFieldPrimitive(Visible = false)]
    public string KccFileName { get; set; }

    /// <summary>
    /// Caches the result of the last parse. The cache is cleared only by the CurvePmContent setter,
    /// so changing KccPmType alone does not trigger a new parse.
    /// </summary>
    private IKccResult _curvePm;
    /// <summary>
    /// КСС Точечного метода
    /// </summary>
    public IKccResult CurvePm => CurvePmContent == null ? null : _curvePm ?? (_curvePm = KccLoader.CurveLoader.Parse(CurvePmContent, KccPmType));

    /// <summary>
    /// Рассчитывает освещенность
    /// </summary>
    public static double CalculateIlluminationValue(IKccResult curve, double totalFlux, double verticalAngle, double horizontalAngle)
    {
        // With a curve, the value at the given angles is scaled by totalFlux/1000. Example: a
        // curve value of 200 with 3000 lm gives 600. Without a curve, any vertical angle beyond
        // ±90° gives 0, and the rest give totalFlux/(2π), so 3000 lm gives about 477.5.
        return curve != null
            ? curve.GetValueAtAngles(verticalAngle, horizontalAngle) * totalFlux / 1000.0
            : Math.Abs(verticalAngle) > 90 ? 0 : totalFlux / (2 * Math.PI);
    }

    /// <summary>
    /// Тип установки осветительного прибора
    /// </summary>
    [PropertyOrder(299)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипУстановки, Category = PlatformLocalizationDictionary.ХарактеристикиPascal, DefaultValue = InstLightingEnum.INST_CEILING, AllowFilter = true)]
    public InstLightingEnum DbInstType { get; set; }

    /// <summary>
    /// Степень защиты от внешней среды
    /// </summary>
    [DataFieldParent(Text = WireCommonLocalizationDictionary.Степень_защиты_IP, Category = PlatformLocalizationDictionary.ХарактеристикиPascal, HasResetMenuItem = true, AllowFilter = true)]
    [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter))]
    [PropertyOrder(299)]
    public SafeDegree SafeDegree { get; set; }

    /// <summary>
    /// Вид защиты
    /// </summary>
    [PropertyOrder(300)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Вид_зарезервированиеIk, Category = PlatformLocalizationDictionary.ХарактеристикиPascal, AllowFilter = true,
        DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
    [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter))]
    public string SafeDegreeIk { get; set; }

    /// <summary>
    /// Является ли взрывозащищенным
    /// </summary>
    [PropertyOrder(301)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Взрывозащищенноеисполнение, Name = "IsExplSafe", Category = PlatformLocalizationDictionary.ХарактеристикиPascal, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
    [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter))]
    public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

    /// <summary>
    /// Уровень взрывозащиты
    /// </summary>
    [PropertyOrder(302)]
    [DynamicPropertyFilter(typeof(IsExplosionSafe))]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.Уровеньвзрывозащиты, Category = PlatformLocalizationDictionary.ХарактеристикиPascal, HasResetMenuItem = true)]
    [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter))]
    public ExplodeSafeLevel ExplodeLevel { get; set; }

    /// <summary>
    /// Климатическое исполнение
    /// </summary>
    [PropertyOrder(303)]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.Климатическоеисполнение, Category = PlatformLocalizationDictionary.ХарактеристикиPascal, HasResetMenuItem = true)]
    [EvosProperty(typeof(EvosClimateMakingPropertySetter))]
    public ClimateTable Climate { get; set; }

    /// <summary>
    /// Максимальное сечение подключаемого проводника
    /// </summary>
    [PropertyOrder(304)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.МаксимальноеСечениеПодключаемогоПроводника_Мм_2, Category = PlatformLocalizationDictionary.ХарактеристикиPascal)]
    [EvosProperty(typeof(EvosMaxCordSPropertySetter))]
    public double MaxSectionConductor { get; set; }

    /// <summary>
    /// Масса
    /// </summary>
    [PropertyOrder(305)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.МассаPascal, Category = PlatformLocalizationDictionary.ХарактеристикиPascal)]
    [EvosProperty(typeof(EvosProductMassInKgPropertySetter))]
    public string Mass { get; set; }

    /// <summary>
    /// Тип габарита
    /// </summary>
    [PropertyOrder(300)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.ГабаритныйТип, Category = PlatformLocalizationDictionary.ГабаритыPascal, DefaultValue = ElLightingDimensionType.Parallelepiped)]
    public ElLightingDimensionType DimensionType { get; set; }

    /// <summary>
    /// Used only when DimensionType is not a round shape. Otherwise the getter returns Diameter in
    /// its place.
    /// </summary>
    private double _lightLength;
    /// <summary>
    /// Длина источника света
    /// </summary>
    [PropertyOrder(400)]
    [DynamicPropertyFilter(typeof(DimensionTypeParallepiped))]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ДлинаPascal, Category = PlatformLocalizationDictionary.ГабаритыPascal)]
    [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter))]
    public double LightLength
    {
        // Cylinder, cone, truncated cone and sphere report Diameter as their length. Example: a
        // cylinder with Diameter 100 reports LightLength 100 whatever was last assigned.
        get => DimensionType == ElLightingDimensionType.Cylindr || DimensionType == ElLightingDimensionType.Cone ||
            DimensionType == ElLightingDimensionType.TruncatedСone || DimensionType == ElLightingDimensionType.Sphere
            ? Diameter : _lightLength;
        // Always stores the value, so it comes back into effect if DimensionType is switched back
        // to a non-round shape.
        set => _lightLength = value;
    }

    /// <summary>
    /// Depth mirrors Width. This includes Width's substitution of Diameter for round shapes.
    /// </summary>
    public double Depth => Width;

    /// <summary>
    /// Used only for non-round shapes. The round shapes report Diameter instead.
    /// </summary>
    private double _width;
    /// <summary>
    /// Ширина источника света
    /// </summary>
    [PropertyOrder(401)]
    [DynamicPropertyFilter(typeof(DimensionTypeParallepiped))]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ШиринаPascal, Category = PlatformLocalizationDictionary.ГабаритыPascal)]
    [EvosProperty(typeof(EvosDimensionsWidthPropertySetter))]
    public double Width
    {
        // The same four round shapes as LightLength report Diameter as their width.
        get => DimensionType == ElLightingDimensionType.Cylindr || DimensionType == ElLightingDimensionType.Cone ||
            DimensionType == ElLightingDimensionType.TruncatedСone || DimensionType == ElLightingDimensionType.Sphere
            ? Diameter : _width;
        // Stores the value even while the getter returns Diameter.
        set => _width = value;
    }
    /// <summary>
    /// Through IObjectWithDimensions the width is the fixture's LightLength, not Width. Width
    /// itself reaches that interface as Depth.
    /// </summary>
    double IObjectWithDimensions.Width => LightLength;

    /// <summary>
    /// Used for every shape except Sphere, which reports Diameter as its height.
    /// </summary>
    private double _height;
    /// <summary>
    /// Высота источника света
    /// </summary>
    [PropertyOrder(402)]
    [DynamicPropertyFilter(typeof(DimensionTypeNotSphere))]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ВысотаPascal, Category = PlatformLocalizationDictionary.ГабаритыPascal)]
    [EvosProperty(typeof(EvosDimensionsHeightPropertySetter))]
    public double Height
    {
        // Only a sphere has its height replaced by Diameter. Cylinders and cones keep the stored
        // height.
        get => DimensionType == ElLightingDimensionType.Sphere ? Diameter : _height;
        // Stores the value even while the getter returns Diameter for a sphere.
        set => _height = value;
    }

    /// <summary>
    /// Диаметр источника света
    /// </summary>
    [PropertyOrder(401)]
    [DynamicPropertyFilter(typeof(DimensionTypeNotParallepiped))]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Диаметр, Category = PlatformLocalizationDictionary.ГабаритыPascal)]
    [EvosProperty(typeof(EvosDimensionsDiameterPropertySetter))]
    public double Diameter { get; set; }

    /// <summary>
    /// Тип светильника
    /// </summary>
    public string LightingType => DbLighting;

    /// <summary>
    /// Наименование
    /// </summary>
    string ILightingCalcInfo.Name => DbName;

    /// <summary>
    /// Количество ламп
    /// </summary>
    int ILightingCalcInfo.LampCount => LampCount;

    /// <summary>
    /// КПД
    /// </summary>
    double ILightingCalcInfo.Efficiency => Efficiency;

    /// <summary>
    /// Габарит (Ширина)
    /// </summary>
    double ILightingCalcInfo.Width => Width;

    /// <summary>
    /// Габарит (Длина)
    /// </summary>
    double ILightingCalcInfo.LightLength => LightLength;

    /// <summary>
    /// Кривая КСС
    /// </summary>
    public LtLightCurve Curve
    {
        // A Ki table that exists but has no factors counts the same as no table.
        get
        {
            // Returns null when no Ki table is assigned, so callers must handle a missing curve.
            if (KiTable == null) return null;

            // Returns the table's curve only when it has at least one factor.
            return KiTable.Curve.FactorList.Count == 0 ? null : KiTable.Curve;
        }
    }

    /// <summary>
    /// Вычисляет значения светового потока в аварийном режиме.
    /// </summary>
    public double TotalFlux(bool emergency)
    {
        // The emergency flux is used only when it is requested and the fixture's purpose is not
        // LP_LIGHTING. A plain lighting fixture always gets its normal flux.
        var isEm = emergency && LightingPurpouse != ElLightingPurpouse.LP_LIGHTING;
        // Built-in sources return the entered flux. With separate lamps, the flux is lamp flux
        // times the lamp count, and it is 0 without a lamp. Example: 1200 lm lamps, LampCount 4,
        // EmergancyLampCount 1 give 4800 normally and 1200 in emergency.
        return LampExistance == LampExistance.UNEXIST
        ? isEm ? LightEmergencyFlux : LightFlux
        : Lamp is null ? 0 : Lamp.LightFlux * (isEm ? EmergancyLampCount : LampCount);
    }

    /// <summary>
    /// Категория
    /// </summary>
    [EvosProperty(typeof(EvosCategoryPropertySetter))]
    public override string Category => string.IsNullOrEmpty(UserCategory) ? DbSeries : UserCategory + @"\" + DbSeries;

    /// <summary>
    /// Returns null when no image reference is assigned.
    /// </summary>
    IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

    /// <summary>
    /// Raised only when OnPropertyGridImageChanged is called. Assigning DbImageRef does not raise
    /// it.
    /// </summary>
    public event EventHandler PropertyGridImageChanged;

    /// <summary>
    /// Raises the event with this object as sender, and does nothing when there are no subscribers.
    /// </summary>
    public void OnPropertyGridImageChanged(EventArgs e) => PropertyGridImageChanged?.Invoke(this, e);
    /// <summary>
    /// Static, so every instance shares one reference.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }
    /// <summary>
    /// Writes the shared static field, so the most recent call on any instance takes effect for all
    /// of them.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;
    /// <summary>
    /// Returns DbName, which is null until a name is assigned because the property has no initial
    /// value.
    /// </summary>
    public override string ToString() => DbName;
}
