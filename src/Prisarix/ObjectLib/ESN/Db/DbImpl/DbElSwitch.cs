/*
 * Holds one switch record as properties tagged with attributes, which give each property its
 * property-grid order, category and data-field name, and for many of them an Evos property setter.
 * Most properties are plain storage with initial values. The derived ones are DbNameFull, rebuilt
 * on each read from DbName, DbInstType, KeyCount, DbVoltage, DbInom and DbSafeDegree;
 * DbSpecDescriptionOrDbName; Category, which reads DbSeries; and read-only aliases of the graphic
 * and dimension values. KeyCount and PoleCount keep their old value when given zero or less.
 * SetEmptyObject fills a static reference that every instance shares.
 */
using System;
using System.ComponentModel;
using Prisarix.CAE.Db;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.AcElectricalEquipment;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Switch;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.Controls.UI.PropertyPage.Editors;
using EquipmentInstallation = Prisarix.ObjectLib.WireCommon.Db.EquipmentInstallation;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

[DataTypeOldName("Выключатель")]
[DataType(Name = "DbElSwitch", Text = ElsLocalizationDictionary.Switches, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Switches)]
[EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElSwitch>), null)]
public sealed class DbElSwitch :
    DbObject,
    IPropertyGridImageProvider,
    IUrlProvider,
    IDbGraphicProvider,
    IObjectWithDimensions,
    BrineRiaExplosionSafeProvider
{
    /// <summary>
    /// Writes the static EmptyObjRef rather than any instance state, so a call made through any
    /// DbElSwitch replaces the reference seen by all of them; the last call wins, and a null
    /// argument clears it.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    ///     Определяет пустой объект класса <see cref="DbElSwitch" />
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    #region Common

    /// <summary>
    /// Starts as an empty string rather than null, so DbSeries and Category read as empty on a new
    /// object until a series is assigned.
    /// </summary>
    private string _dbSeries = string.Empty;

    /// <summary>
    ///     Полное наименвоание
    /// </summary>
    [PropertyOrder(99)]
    [DataFieldPrimitive(Name = "FullName", Text = PlatformLocalizationDictionary.FullName, Category = PlatformLocalizationDictionary.Main, ReadOnly = true, Main = true)]
    [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
    public string DbNameFull
    {
        // Builds the name by appending, in order, a localized prefix, an installation-type part,
        // the key count with a hyphen, the voltage text and the rated-current text each followed
        // by a localized suffix, and the IP degree closed by a bracket. Example: DbName "Sw",
        // DbInstType INST_HIDE, KeyCount 2 and DbSafeDegree null give "Sw " followed by the
        // prefix, the INST_HIDE part, "2-", the DbVoltage text and its suffix, the DbInom text and
        // its suffix, and finally "IPXX]".
        get
        {
            // Every piece taken from a localization dictionary is looked up on each read, so the
            // generated name follows whatever localization is in effect when it is read.
            string result = ElsLocalizationDictionary._В.GetLocalizedString();
            // Only INST_OPEN and INST_HIDE add a part here; any other installation value leaves
            // the name without one, since there is no default branch.
            switch (DbInstType)
            {
                case EquipmentInstallation.InstWallEnum.INST_OPEN:
                    result += ElsAbbreviationLocalizationDictionary.Lighting.GetLocalizedString();
                    break;
                case EquipmentInstallation.InstWallEnum.INST_HIDE:
                    result += ElsLocalizationDictionary.О.GetLocalizedString();
                    break;
            }

            // KeyCount is at least 1 because its setter rejects lower values, so this part never
            // shows a zero or negative count; the char '-' is concatenated as text, not added as a
            // number.
            result += KeyCount.ToString() + '-';

            // DoubleParser turns the voltage into text with a null second argument, and the
            // localized suffix follows directly with no space between the number text and the
            // suffix.
            result += DoubleParser.ToString(DbVoltage, null) + ElsLocalizationDictionary.В_.GetLocalizedString();

            result += DoubleParser.ToString(DbInom, null) + ElsLocalizationDictionary.А_.GetLocalizedString();

            // A null DbSafeDegree does not throw; the literal "IPXX]" is written instead,
            // otherwise the degree's Degree text is closed by the same bracket.
            result += DbSafeDegree is null ? "IPXX]" : DbSafeDegree.Degree + "]";

            // A null or empty DbName returns the generated part alone; otherwise DbName and one
            // space come first.
            return string.IsNullOrEmpty(DbName)
                       ? result
                       : DbName + " " + result;
        }
        // Assigned values are dropped; the getter rebuilds the name from the other properties on
        // every read, and the field is flagged ReadOnly for the grid.
        set
        {
        }
    }

    /// <summary>
    ///     Название серии
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(Name = "Series", Text = PlatformLocalizationDictionary.Series, Category = PlatformLocalizationDictionary.Main)]
    public string DbSeries
    {
        get => _dbSeries;
        // Category returns this value, so a new series is also a new category; the assignment goes
        // through SetCategoryChangedValue, which receives the backing field by reference.
        set => SetCategoryChangedValue(ref _dbSeries, value);
    }

    /// <summary>
    ///     Наименование в спецификации
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.ДемаркСпецТ)]
    public string DbSpecDescriptionOrDbName
    {
        // Prefers the specification description and falls back to DbName when it is null or empty;
        // both start as empty strings, so a new object yields an empty string here.
        get
        {
            if (!string.IsNullOrEmpty(DbSpecDescription))
            {
                return DbSpecDescription;
            }

            return DbName;
        }
    }

    /// <summary>
    ///     Описание
    /// </summary>
    [PropertyOrder(102)]
    [DataFieldPrimitive(Name = "Description", Text = PlatformLocalizationDictionary.Description, Category = PlatformLocalizationDictionary.Main, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
    public string DbDescription { get; set; } = string.Empty;

    /// <summary>
    ///     Описание в спецификации
    /// </summary>
    [PropertyOrder(103)]
    [DataFieldPrimitive(Name = "SpecDescription", Text = PlatformLocalizationDictionary.SpecDescription, Category = PlatformLocalizationDictionary.Main)]
    [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
    public string DbSpecDescription { get; set; } = string.Empty;

    #endregion

    #region Main

    /// <summary>
    ///     Код классификатора
    /// </summary>
    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode, Category = PlatformLocalizationDictionary.Classifiers)]
    public string DbClassificatorCode { get; set; } = string.Empty;

    /// <summary>
    ///     Код
    /// </summary>
    [PropertyOrder(105)]
    [DataFieldPrimitive(Name = "Code", Text = PlatformLocalizationDictionary.ProductCode, Category = PlatformLocalizationDictionary.Main)]
    [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
    public string DbCode { get; set; }

    /// <summary>
    ///     Код ETM
    /// </summary>
    [PropertyOrder(106)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCode, Category = PlatformLocalizationDictionary.Main, CadPlatform = CadPlatform.EvviVel, Application = new[] { ApplicationTypeEnum.Electrica })]
    public string EtmCode { get; set; }

    /// <summary>
    ///     Производитель
    /// </summary>
    [PropertyOrder(107)]
    [DataFieldPrimitive(Name = "Manufacturer", Text = PlatformLocalizationDictionary.Vendor, Category = PlatformLocalizationDictionary.Main)]
    [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
    public string Manufacturer { get; set; }

    /// <summary>
    ///     Ссылка на сайт производителя
    /// </summary>
    [PropertyOrder(108)]
    [DataFieldPrimitive(Name = "Url", Text = PlatformLocalizationDictionary.Link, Category = PlatformLocalizationDictionary.Main, Description = PlatformLocalizationDictionary.LinkDescription, EditorType = typeof(UrlEditor))]
    [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
    public string Url { get; set; }

    /// <summary>
    ///     3Д-модель
    /// </summary>
    [PropertyOrder(110)]
    [DataFieldParent(Text = PlatformLocalizationDictionary.Graphic, Category = PlatformLocalizationDictionary.Main, HasResetMenuItem = true)]
    public DbGraphic DbGraphicRef { get; set; }

    /// <summary>
    /// Exposes DbGraphicRef under its interface type; this is null whenever no graphic is assigned.
    /// </summary>
    public IDbGraphic Db3dView => DbGraphicRef;

    /// <summary>
    /// Width, Height and Depth are read-only views of DbWidth, DbHeight and DbDepth, so changes
    /// must be made through the Db-prefixed properties, which carry the grid and Evos attributes.
    /// </summary>
    public double Width => DbWidth;

    public double Height => DbHeight;

    public double Depth => DbDepth;


    /// <summary>
    ///     Изображение
    /// </summary>
    [DataOldImageFieldName("DbImage")]
    [PropertyOrder(120)]
    [DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.Main, MainImage = true, HasResetMenuItem = true)]
    public DbImages DbImageRef { get; set; }

    #endregion

    #region Electric

    /// <summary>
    ///     Допустимый ток, A
    /// </summary>
    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.DbInom, Name = "DbInom", Category = PlatformLocalizationDictionary.Electric)]
    [EvosProperty(typeof(EvosAcEquipmentRatedCurrentPropertySetter), false)]
    public double DbInom { get; set; }

    /// <summary>
    ///     Напряжение, В
    /// </summary>
    [PropertyOrder(200)]
    [DataFieldPrimitive(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.DbVoltage, Name = "DbVoltage", Category = PlatformLocalizationDictionary.Electric)]
    [EvosProperty(typeof(EvosAcEquipmentVoltagePropertySetter), false)]
    public double DbVoltage { get; set; } = 220;

    /// <summary>
    ///     Кол-во клавиш, шт
    /// </summary>
    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.Кол_воКлавиш, Category = PlatformLocalizationDictionary.Electric, AllowFilter = true)]
    [EvosProperty(typeof(EvosSwitchKeyCountPropertySetter), false)]
    public int KeyCount
    {
        get => _keyCount;
        set
        {
            // Zero and negative counts are ignored without an error, keeping the previous value:
            // on a new object, setting 0 or -3 leaves KeyCount at 1. Through this setter
            // DbNameFull and the default-graphic compatibility check therefore see a positive
            // count.
            if (value <= 0)
            {
                return;
            }

            _keyCount = value;
        }
    }

    /// <summary>
    /// The initial value 1 satisfies the same positive rule the setter enforces.
    /// </summary>
    private int _keyCount = 1;

    /// <summary>
    ///     Кол-во полюсов, шт
    /// </summary>
    [PropertyOrder(204)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.Кол_воПолюсов_Шт, Category = PlatformLocalizationDictionary.Electric, DefaultValue = 1, AllowFilter = true)]
    [EvosProperty(typeof(EvosNumbersOfPolesPropertySetter), false)]
    public int PoleCount
    {
        get => _poleCount;
        set
        {
            // Same rule as KeyCount: values of zero or less are dropped silently, and the last
            // positive value, initially 1, stays.
            if (value <= 0)
            {
                return;
            }

            _poleCount = value;
        }
    }

    /// <summary>
    /// The initial value 1 matches the DefaultValue = 1 declared on PoleCount.
    /// </summary>
    private int _poleCount = 1;

    #endregion

    #region Environment

    /// <summary>
    ///     Тип монтажа
    /// </summary>
    [PropertyOrder(299)]
    [DataFieldPrimitive(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.InstallationTypeH, Category = PlatformLocalizationDictionary.Environment, AllowFilter = true, DefaultValue = EquipmentInstallation.InstWallEnum.INST_OPEN)]
    [EvosProperty(typeof(EvosInstallationTypePropertySetter), false)]
    public EquipmentInstallation.InstWallEnum DbInstType { get; set; }

    /// <summary>
    ///     Климатическоое исполнение и категория размещения
    /// </summary>
    [PropertyOrder(304)]
    [DataFieldParent(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ClimateMaking, Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
    [EvosProperty(typeof(EvosClimateMakingPropertySetter), false)]
    public ClimateTable DbClimate { get; set; }

    /// <summary>
    ///     Степень защиты IP
    /// </summary>
    [PropertyOrder(300)]
    [DataFieldParent(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.SafeDegreeIp, Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true, AllowFilter = true)]
    [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter), false)]
    public SafeDegree DbSafeDegree { get; set; }

    /// <summary>
    ///     Степень защиты IK
    /// </summary>
    [PropertyOrder(301)]
    [DataFieldPrimitive(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.SafeDegreeIk, Category = PlatformLocalizationDictionary.Environment, AllowFilter = true, DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
    [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter), false)]
    public string SafeDegreeIk { get; set; }

    /// <summary>
    ///     Оболочка взрывобезопасна (Да/Нет/Непредусмотрено)
    /// </summary>
    [PropertyOrder(302)]
    [DataFieldPrimitive(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.IsExplosionSafe, Name = "IsExplSafe", Category = PlatformLocalizationDictionary.Environment, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
    [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter), false)]
    public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

    /// <summary>
    ///     Взрывозащищенное исполнение
    /// </summary>
    [PropertyOrder(303)]
    [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
    [DataFieldParent(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ExplodeLevel, Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
    [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter), false)]
    public ExplodeSafeLevel ExplodeLevel { get; set; }

    /// <summary>
    ///     Максимальное сечение подключаемого проводника, мм2
    /// </summary>
    [PropertyOrder(305)]
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.МаксимальноеСечениеПодключаемогоПроводника_Мм2, Category = PlatformLocalizationDictionary.Environment)]
    [EvosProperty(typeof(EvosMaxCordSPropertySetter), false)]
    public double DbMaxThreadSection { get; set; } = 4;

    /// <summary>
    ///     Масса, кг
    /// </summary>
    [PropertyOrder(306)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Name = "Mass", Category = PlatformLocalizationDictionary.Environment)]
    [EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
    public string Mass { get; set; }

    #endregion

    #region Параметры

    /// <summary>
    ///     Высота
    /// </summary>
    [PropertyOrder(400)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Dimensions)]
    [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]
    public double DbHeight { get; set; }

    /// <summary>
    ///     Ширина
    /// </summary>
    [PropertyOrder(401)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Dimensions)]
    [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]
    public double DbWidth { get; set; }

    /// <summary>
    ///     Длина/глубина
    /// </summary>
    [PropertyOrder(402)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.LengthOrDepth, Category = PlatformLocalizationDictionary.Dimensions)]
    [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
    public double DbDepth { get; set; }

    #endregion

    #region IPropertyGridImageProvider

    /// <summary>
    /// Implemented explicitly, so it is reachable only through IPropertyGridImageProvider; the
    /// null-conditional access returns null when DbImageRef is not set instead of throwing.
    /// </summary>
    IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

    /// <summary>
    ///     Событие на изменение изображения для провайдера PropertyGrid
    /// </summary>
    public event EventHandler PropertyGridImageChanged;

    /// <summary>
    ///     Вызов (инициирование) события вызова события на изменение изображения для провайдера PropertyGrid
    /// </summary>
    /// <param name="e"> Аргументы события </param>
    public void OnPropertyGridImageChanged(EventArgs e)
    {
        // Passes this object as the sender; with no subscribers the null-conditional call does
        // nothing.
        PropertyGridImageChanged?.Invoke(this, e);
    }

    #endregion

    /// <summary>
    ///     Наименование
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.CommonName, Category = PlatformLocalizationDictionary.Main)]
    public override string DbName { get; set; } = string.Empty;

    /// <summary>
    ///     Документ к объекту
    /// </summary>
    [PropertyOrder(104)]
    [DataFieldPrimitive(Name = "DbDocument", Text = PlatformLocalizationDictionary.Document, Category = PlatformLocalizationDictionary.Main)]
    public string DbDocument { get; set; } = string.Empty;

    /// <summary>
    /// Category has no storage of its own; it reads DbSeries each time, and the Evos category
    /// setter is attached here rather than on DbSeries.
    /// </summary>
    [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
    public override string Category => DbSeries;
}
