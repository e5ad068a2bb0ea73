/*
 * An abstract DbObject record whose public properties hold names, catalog codes, protection
 * ratings, installation and mount settings and three groups of dimensions. Nearly every property
 * carries attributes that give it a localized text key, a category, an order value and sometimes a
 * default, a visibility filter type or an Evos setter type, so most of the class is declarative.
 * The code it runs itself is small: DbName feeds ToString, GetShortName and a "Text" change
 * notice; DbSeries feeds Category; DbImageRef feeds the property-grid image; DbGraphicRef feeds
 * Db3dView. Subclasses supply GetDefaultShortName and FiderGadgetName.
 */
using Evos.Api.Common.Families;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.CAE.Db;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.ESN.Db.Attributes;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// CategoryOrders takes key and rank pairs: Обозначения 1, Классификация 2,
    /// ЭксплуатационныеПараметры 3, ОсобенностиРаботы 4 and 5, ИндивидуальныеПараметрыПродукта 6.
    /// The key ОсобенностиРаботы appears twice because it comes from two dictionaries,
    /// PlatformLocalizationDictionary with 4 and ElsLocalizationDictionary with 5. The key
    /// Классификаторы, which DbClassificatorCode uses, has no entry here. EvosProduct names a
    /// publisher type that is closed over this abstract class.
    /// </summary>
    [ItemSerializable]
    [CategoryOrders(
        PlatformLocalizationDictionary.Обозначения,
        1,
        ClassificationLocalizationDictionary.Классификация,
        2,
        WireCommonLocalizationDictionary.ЭксплуатационныеПараметры,
        3,
        PlatformLocalizationDictionary.ОсобенностиРаботы,
        4,
        ElsLocalizationDictionary.ОсобенностиРаботы,
        5,
        ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта,
        6)]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElControlMeasureDevice>))]
    public abstract class DbElControlMeasureDevice : DbObject,
        IPropertyGridImageProvider,
        IDbFiderGadget, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions, BrineRiaExplosionSafeProvider, IDbElDevice,
        IDbIsModuleProvider, IInstallationMountTypeProvider, IInstallationTypeProvider, IMountTypeProvider
    {
        /// <summary>
        /// Backing field for DbName. It starts as an empty string, so ToString and GetShortName
        /// return "" rather than null on a fresh object.
        /// </summary>
        private string _dbName = string.Empty;

        /// <summary>
        /// Returns the stored name, so the result follows every change to DbName. It is "" on a
        /// fresh object and null if null was assigned.
        /// </summary>
        public override string ToString()
        {
            return DbName;
        }

        /// <summary>
        /// Subclasses provide this name. GetShortName below does not call it, so overriding this
        /// method does not change what GetShortName returns.
        /// </summary>
        public abstract string GetDefaultShortName();

        /// <summary>
        /// Returns DbName unchanged, which is the same value ToString gives.
        /// </summary>
        public string GetShortName()
        {
            return DbName;
        }

        /// <summary>
        /// DbName is flagged Main = true and is exported through the Evos product-and-part-name
        /// setter. Its order value of 100 is the lowest in this class.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование,
            Main = true, Name = "Name",
            Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
        public override string DbName
        {
            get { return _dbName; }
            // Each assignment stores the value and then raises PropertyChanged for "Text", not for
            // "DbName". There is no equality check, so assigning the same name again still raises
            // the event.
            set
            {
                _dbName = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }

        /// <summary>
        /// Backing field for DbSeries, empty on a fresh object. Category reads it through the
        /// DbSeries getter.
        /// </summary>
        private string _dbSeries = string.Empty;

        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = ReferencesLocalizationDictionary.Серия, Name = "Series",
            Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter))]
        public string DbSeries
        {
            get { return _dbSeries; }
            // The setter goes through the base helper SetCategoryChangedValue rather than a plain
            // assignment, because the series also serves as Category further down. A plain
            // assignment would skip that helper.
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        }

        /// <summary>
        /// The Editor attribute and the EditorType argument name the same multiline editor.
        /// MaxLength gives 4096 as the length limit.
        /// </summary>
        [Editor(typeof(Wpf.PropertyGrid.Editors.MultilineEditor), typeof(FrameworkElement))]
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Name = "Description",
            Category = PlatformLocalizationDictionary.Обозначения, EditorType = typeof(Wpf.PropertyGrid.Editors.MultilineEditor),
            MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОписаниеСпецификации, Name = "SpecDescription",
            Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter))]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// Its order value of 500 sits after the 1xx to 3xx values of the identification and
        /// classification fields. It has no Evos setter.
        /// </summary>
        [DataFieldPrimitive(Text = ReferencesLocalizationDictionary.КлассификационныйКодОКП,
            Category = PlatformLocalizationDictionary.Классификаторы)]
        [PropertyOrder(500)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = ReferencesLocalizationDictionary.НормативныйДокумент, Name = "DbDocument",
            Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter))]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// Starts as null, unlike the name, series and description strings, which start empty.
        /// DbCode and DbManufacturer are the only properties in this class whose Evos setter passes
        /// isPromarkValueHolder: true.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Артикул, Name = "Code",
            Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), isPromarkValueHolder: true)]
        public string DbCode { get; set; }

        /// <summary>
        /// EtmCode is the only property here whose field attribute sets Application (Electrica) and
        /// CadPlatform (EvviVel). It has no Evos setter and starts as null.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодETM, Category = PlatformLocalizationDictionary.Обозначения, Application =
         new[] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        /// <summary>
        /// Null on a fresh object. It shares the isPromarkValueHolder flag with DbCode.
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = ReferencesLocalizationDictionary.Производитель, Name = "Manufacturer",
            Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), isPromarkValueHolder: true)]
        public string DbManufacturer { get; set; }

        /// <summary>
        /// UrlEditor is the editor for this property and ПСКСсылка is its description key. The
        /// value is null until set.
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.СерверWEB, Name = "Url",
            Category = PlatformLocalizationDictionary.Обозначения, Description = PlatformLocalizationDictionary.ПСКСсылка, EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter))]
        public string Url { get; set; }

        /// <summary>
        /// Reference to a graphic record. Db3dView below exposes the same reference through the
        /// IDbGraphic type.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldParent(Text = GraphicLocalizationDictionary.Моделипредставлениядляпроектирования, Category = PlatformLocalizationDictionary.Обозначения, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Reads DbGraphicRef on each access, so it follows reassignments and is null when no
        /// graphic is set.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        /// <summary>
        /// DataOldImageFieldName carries "DbImage", a name other than the property's own. MainImage
        /// = true is set only here, and PropertyGridImage reads this property's Image.
        /// </summary>
        [PropertyOrder(120)]
        [DataOldImageFieldName("DbImage")]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Картинка, Category = PlatformLocalizationDictionary.Обозначения, MainImage = true,
            HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

       

        /// <summary>
        /// The initializer and DefaultValue both give PhaseCountEnum.ONE, so a new object already
        /// holds the declared default. The field name is "PoleCount", not the property name.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КоличествоПолюсов, Name = "PoleCount",
            Category = ClassificationLocalizationDictionary.Классификация, DefaultValue = PhaseCountEnum.ONE)]
        public PhaseCountEnum PhaseCount { get; set; } = PhaseCountEnum.ONE;

        /// <summary>
        /// The only virtual property in this class, so a subclass can replace both its getter and
        /// its setter.
        /// </summary>
        [PropertyOrder(299)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.Степеньзащиты, Category = PlatformLocalizationDictionary.ОсобенностиРаботы, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter))]
        public virtual SafeDegree SafeDegree { get; set; }

        /// <summary>
        /// TypeConverter names the converter used for this string's values. AllowFilter is set on
        /// no other property in this class.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.IKклассзащиты, Category = PlatformLocalizationDictionary.ОсобенностиРаботы,
            AllowFilter = true, DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
        [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter))]
        public string SafeDegreeIk { get; set; }

        /// <summary>
        /// The field name is "IsExplSafe". ExplodeLevel below is filtered by a type named
        /// IsExplosionSafe, which matches this property's name.
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.Взрывозащищенность, Category = PlatformLocalizationDictionary.ОсобенностиРаботы,
            DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter))]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

        /// <summary>
        /// Its filter type is written with the WireCommon.CaeFider.Cases.PropertyVisible path. The
        /// other filters in this class are written without qualification.
        /// </summary>
        [PropertyOrder(302)]
        [DynamicPropertyFilter(typeof(WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.Защитаотвзрыва, Category = PlatformLocalizationDictionary.ОсобенностиРаботы, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter))]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        [PropertyOrder(303)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.Климатическоеисполнение, Category = PlatformLocalizationDictionary.ОсобенностиРаботы, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosClimateMakingPropertySetter))]
        public ClimateTable Climate { get; set; }

        /// <summary>
        /// Held as a string rather than a number, so this class checks no format or range.
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Category = PlatformLocalizationDictionary.ОсобенностиРаботы)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter))]
        public string Mass { get; set; }

        /// <summary>
        /// Its order value of 200 is lower than PhaseCount's 201, even though it is declared later.
        /// Its filter type, InstallationTypeInsideShell, also guards DimensionType, Depth and
        /// MountType.
        /// </summary>
        [PropertyOrder(200)]
        [DynamicPropertyFilter(typeof(InstallationTypeInsideShell))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Модульный, Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        public bool DbIsModule { get; set; }

        /// <summary>
        /// Browsable(false) keeps this property out of the property grid. Each subclass supplies
        /// the value.
        /// </summary>
        [Browsable(false)]
        public abstract string FiderGadgetName { get; }

        /// <summary>
        /// Stored as a double, so fractional counts such as 1.5 are accepted. Its filter type is
        /// different from DbIsModule's.
        /// </summary>
        [PropertyOrder(701)]
        [DynamicPropertyFilter(typeof(DbIsModuleAndInstallationTypeInsideShell))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоличествоМодулей18мм_Шт, Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        public double DbModuleCount { get; set; }

        /// <summary>
        /// This is the selector of the first of three dimension groups; it is followed by Height,
        /// Width, Diameter and Depth. The facade group (707 to 711) and the inner group (712 to
        /// 716) each have their own selector. All three selectors start at Parallelepiped, which
        /// matches their DefaultValue.
        /// </summary>
        [PropertyOrder(702)]
        [DynamicPropertyFilter(typeof(InstallationTypeInsideShell))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ГабаритныйТип, Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта,
            DefaultValue = ElDimensionType.Parallelepiped)]
        public ElDimensionType DimensionType { get; set; } = ElDimensionType.Parallelepiped;

        /// <summary>
        /// Height and Width share one filter type and Diameter uses another. Depth uses the same
        /// filter type as DimensionType, so depth is tied to the same condition as the selector.
        /// </summary>
        [PropertyOrder(703)]
        [DynamicPropertyFilter(typeof(DimensionTypeParallepipedInsideShell))]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Высота, Name = "Height",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter))]
        public double Height { get; set; }

        [PropertyOrder(704)]
        [DynamicPropertyFilter(typeof(DimensionTypeParallepipedInsideShell))]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина, Name = "Width",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter))]
        public double Width { get; set; }

        [PropertyOrder(705)]
        [DynamicPropertyFilter(typeof(DimensionTypeCylinderInsideShell))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Диаметр, Name = "Diameter",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        [EvosProperty(typeof(EvosDimensionsDiameterPropertySetter))]
        public double Diameter { get; set; }

        [PropertyOrder(706)]
        [DynamicPropertyFilter(typeof(InstallationTypeInsideShell))]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Глубина, Name = "Depth",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter))]
        public double Depth { get; set; }

        /// <summary>
        /// The facade group mirrors the first group. FacadeDepth shares InstallationTypeToFacade
        /// with this selector, while FacadeHeight and FacadeWidth share one filter type and
        /// FacadeDiameter has its own.
        /// </summary>
        [PropertyOrder(707)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacade))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ГабаритныйТипФасаднойЧасти, Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта,
            DefaultValue = ElDimensionType.Parallelepiped)]
        public ElDimensionType FacadeDimensionType { get; set; } = ElDimensionType.Parallelepiped;

        [PropertyOrder(708)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacadeDimensionTypeParallepiped))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ВысотаФасаднойЧасти_Мм, Name = "FacadeHeight",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        public double FacadeHeight { get; set; }

        [PropertyOrder(709)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacadeDimensionTypeParallepiped))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ШиринаФасаднойЧасти_Мм, Name = "FacadeWidth",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        public double FacadeWidth { get; set; }

        [PropertyOrder(710)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacadeDimensionTypeCylinder))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ДиаметрФасаднойЧасти_Мм, Name = "FacadeDiameter",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        public double FacadeDiameter { get; set; }

        [PropertyOrder(711)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacade))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ГлубинаФасаднойЧасти_Мм, Name = "FacadeDepth",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        public double FacadeDepth { get; set; }


        /// <summary>
        /// InnerDimensionType and InnerDepth use InstallationTypeToFacade, the same filter type as
        /// the facade selector and FacadeDepth. This puts the inner selector and inner depth under
        /// the facade selector's condition.
        /// </summary>
        [PropertyOrder(712)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacade))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ГабаритныйТипВнутреннейЧасти, Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта,
            DefaultValue = ElDimensionType.Parallelepiped)]
        public ElDimensionType InnerDimensionType { get; set; } = ElDimensionType.Parallelepiped;

        [PropertyOrder(713)]
        [DynamicPropertyFilter(typeof(InnerDimensionTypeParallepipedInstalledToFacade))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ВысотаВнутреннейЧасти_Мм, Name = "InnerHeight",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        public double InnerHeight { get; set; }

        [PropertyOrder(714)]
        [DynamicPropertyFilter(typeof(InnerDimensionTypeParallepipedInstalledToFacade))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ШиринаВнутреннейЧасти_Мм, Name = "InnerWidth",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        public double InnerWidth { get; set; }


        [PropertyOrder(715)]
        [DynamicPropertyFilter(typeof(InnerDimensionTypeCylinderInstalledToFacade))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ДиаметрВнутреннейЧасти_Мм, Name = "InnerDiameter",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        public double InnerDiameter { get; set; }

        [PropertyOrder(716)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacade))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ГлубинаВнутреннейЧасти_Мм, Name = "InnerDepth",
            Category = ElsLocalizationDictionary.ИндивидуальныеПараметрыПродукта)]
        public double InnerDepth { get; set; }


        /// <summary>
        /// The field name here is the lower-case "accuracyClass", whereas other field names in this
        /// class start with a capital. The value is null on a fresh object.
        /// </summary>
        [PropertyOrder(210)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КлассТочности,
            Name = "accuracyClass", Category = ClassificationLocalizationDictionary.Классификация)]
        public string AccuracyClass { get; set; }

        /// <summary>
        /// Starts at InsideShell, which matches DefaultValue, and this property carries no filter
        /// of its own.
        /// </summary>
        [PropertyOrder(600)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТипУстановки,
            DefaultValue = ElInstallationType.InsideShell,
            Category = ElsLocalizationDictionary.ОсобенностиРаботы)]
        public ElInstallationType InstallationType { get; set; } = ElInstallationType.InsideShell;

        /// <summary>
        /// Uses FlagedEnumEditor, the same editor as RailMountTypeFlagged. The initializer and
        /// DefaultValue both give MOUNT_RAIL.
        /// </summary>
        [PropertyOrder(601)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипСборки,
            DefaultValue = ElControlRegisterDeviceMountType.MOUNT_RAIL,
            Category = ElsLocalizationDictionary.ОсобенностиРаботы)]
        [Editor(typeof(FlagedEnumEditor), typeof(FrameworkElement))]
        [DynamicPropertyFilter(typeof(InstallationTypeInsideShell))]
        public ElControlRegisterDeviceMountType MountType { get; set; } = ElControlRegisterDeviceMountType.MOUNT_RAIL;

        /// <summary>
        /// DataOldMountRailField carries "RailMountType", which is the property name without the
        /// Flagged suffix. The initializer and DefaultValue both give SIZE_27X15.
        /// </summary>
        [PropertyOrder(602)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТипМонтажнойРейки,
            DefaultValue = ElMountRailType.SIZE_27X15,
            Category = ElsLocalizationDictionary.ОсобенностиРаботы)]
        [DataOldMountRailField("RailMountType")]
        [Editor(typeof(FlagedEnumEditor), typeof(FrameworkElement))]
        [DynamicPropertyFilter(typeof(MountTypeIsRailInstalledInsideShell))]
        public ElMountRailType RailMountTypeFlagged { get; set; } = ElMountRailType.SIZE_27X15;

        /// <summary>
        /// Computed from DbSeries on each read and has no storage of its own. An empty series gives
        /// an empty Category.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter))]
        public override string Category => DbSeries;

        /// <summary>
        /// Explicit interface member, reachable only through IPropertyGridImageProvider. The
        /// null-conditional returns null when DbImageRef is unset instead of throwing.
        /// </summary>
        Prisarix.Kit.ImageContainer.IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;


        /// <summary>
        /// In this class the event is raised only by OnPropertyGridImageChanged. Assigning
        /// DbImageRef does not raise it.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;


        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // The null-conditional invoke does nothing when no handler is subscribed, and the
            // sender is always this object.
            PropertyGridImageChanged?.Invoke(this, e);
        }
    }
}
