/*
 * Describes a catalogue record for a switching device as a DbObject whose public properties are
 * the stored and edited data. Attributes on each property set its place in the property grid
 * (PropertyOrder), its stored field and category (DataFieldPrimitive or DataFieldParent), and, for
 * most of them, the setter type used when the product is exported (EvosProperty). The interface
 * members Width, Height, Depth, Db3dView and Category hold no state of their own. They read
 * straight through to DbWidth, DbHeight, DbDepth, DbGraphicRef and DbSeries, so setting the
 * Db-prefixed property is the only way to change them.
 */
using Prisarix.ObjectLib.ESN.Db.Model;
using System.Xml.Serialization;
using Prisarix.Kit;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using static Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using System;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Platform;
using Prisarix.Platform.PlatformIfaces;
using System.ComponentModel;
using Prisarix.ObjectLib.ESN.Db.Attributes;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

/// <summary>
/// The class-level attribute ties this type to a graphic-provider publisher closed over the class
/// itself, while the per-property EvosProperty attributes below pair single values with their own
/// setter types.
/// </summary>
[EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<ElDbCommutationalDeviceBase>))]
public class ElDbCommutationalDeviceBase : DbObject, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions,
    BrineRiaExplosionSafeProvider, IMountTypeProvider
{
        #region Properties



        /// <summary>
        /// Overrides the base name so the setter can raise a notification; the name is also sent to
        /// export through the product-and-part-name setter.
        /// </summary>
        [PropertyOrder(100)]
    [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.Catalogue, Main = true)]
    [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
    public override string DbName
    {
        get { return _dbName; }
        // There is no equality check, so every assignment raises the notification, even one that
        // repeats the current value.
        set
        {
            _dbName = value;
            // The event is raised under "Text", not "DbName", so anything bound to the object's
            // Text is refreshed whenever the name changes.
            InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
        }
    }

    /// <summary>
    /// Starts empty rather than null, so reads before any load return "".
    /// </summary>
    private string _dbName = string.Empty;

    [PropertyOrder(101)]
    [DataFieldPrimitive(Name = "Series", Text = PlatformLocalizationDictionary.Series, Category = PlatformLocalizationDictionary.Catalogue)]
    [EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
    public virtual string DbSeries
    {
        get { return _dbSeries; }
        // Goes through SetCategoryChangedValue instead of a plain assignment because Category
        // further down is computed from this field.
        set => SetCategoryChangedValue(ref _dbSeries, value);
    }

    private string _dbSeries = string.Empty;

    /// <summary>
    /// MultilineEditor lets the description be edited across lines, and MaxLength caps it at 4096
    /// characters.
    /// </summary>
    [PropertyOrder(102)]
    [DataFieldPrimitive(Name = "Description", Text = PlatformLocalizationDictionary.Description, EditorType = typeof(Prisarix.Wpf.PropertyGrid.Editors.MultilineEditor), MaxLength = 4096,
        Category = PlatformLocalizationDictionary.Catalogue)]
    public string DbDescription { get; set; } = string.Empty;

    [PropertyOrder(103)]
    [DataFieldPrimitive(Name = "SpecDescription", Text = PlatformLocalizationDictionary.SpecDescription, Category = PlatformLocalizationDictionary.Catalogue)]
    [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
    public string DbSpecDescription { get; set; } = string.Empty;

    /// <summary>
    /// Category has no storage of its own. For example, setting DbSeries to "A1" makes Category
    /// return "A1", and that is the value handed to EvosCategoryPropertySetter.
    /// </summary>
    [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
    public override string Category => DbSeries;

    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode, Category = PlatformLocalizationDictionary.Classificator)]
    public string DbClassificatorCode { get; set; } = string.Empty;

    [PropertyOrder(104)]
    [DataFieldPrimitive(Name = "DbDocument", Text = PlatformLocalizationDictionary.Document, Category = PlatformLocalizationDictionary.Catalogue)]
    [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
    public string DbDocument { get; set; } = string.Empty;

    /// <summary>
    /// Unlike the name, series and description strings, DbCode, Manufacturer, EtmCode and Url have
    /// no initializer, so they are null until assigned.
    /// </summary>
    [PropertyOrder(106)]
    [DataFieldPrimitive(Name = "Code", Text = PlatformLocalizationDictionary.Article, Category = PlatformLocalizationDictionary.Catalogue)]
    [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
    public string DbCode { get; set; }

    [PropertyOrder(108)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Category = PlatformLocalizationDictionary.Catalogue)]
    [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
    public string Manufacturer { get; set; }

    /// <summary>
    /// EtmCode is restricted to the WorkPlace application type and the Evvivel platform, and no
    /// exporter is attached to it.
    /// </summary>
    [PropertyOrder(107)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCode, Category = PlatformLocalizationDictionary.Catalogue, Application = new[] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
    public string EtmCode { get; set; }

    [PropertyOrder(109)]
    [DataFieldPrimitive(Name = "Url", Text = PlatformLocalizationDictionary.WebLink, Category = PlatformLocalizationDictionary.Catalogue, Description = PlatformLocalizationDictionary.ProducerWebsite, EditorType = typeof(UrlEditor))]
    [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
    public string Url { get; set; }

    /// <summary>
    /// Nullable parent reference to the 3D model, with a reset menu item that lets the link be
    /// cleared in the editor.
    /// </summary>
    [PropertyOrder(110)]
    [DataFieldParent(Text = PlatformLocalizationDictionary.GraphicModel, Category = PlatformLocalizationDictionary.Catalogue, HasResetMenuItem = true)]
    public DbGraphic DbGraphicRef { get; set; }
    /// <summary>
    /// Exposes the same reference through IDbGraphic; it is null whenever no model is linked.
    /// </summary>
    public IDbGraphic Db3dView => DbGraphicRef;

    /// <summary>
    /// Read-only projections of the dimension properties. Because DbWidth, DbHeight and DbDepth are
    /// virtual, an override in a derived class also changes what these return.
    /// </summary>
    public double Width => DbWidth;
    public double Height => DbHeight;
    public double Depth => DbDepth;

    /// <summary>
    /// Marked as the main image, and it carries the alternate field name "DbImage" through
    /// DataOldImageFieldName.
    /// </summary>
    [PropertyOrder(120)]
    [DataOldImageFieldName("DbImage")]
    [DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.Catalogue, MainImage = true, HasResetMenuItem = true)]
    public DbImages DbImageRef { get; set; }
    #endregion

    #region Свойства "Габаритные размеры устройства"

    /// <summary>
    /// The dimensions default to 0 and have no range check, so negative values are stored as given.
    /// </summary>
    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Dimensions)]
    [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]
    public virtual double DbHeight { get; set; }

    [PropertyOrder(501)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Dimensions)]
    [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]
    public virtual double DbWidth { get; set; }

    [PropertyOrder(502)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DepthOrLength, Category = PlatformLocalizationDictionary.Dimensions)]
    [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
    public virtual double DbDepth { get; set; }

    #endregion

    #region Свойства "Окружающа среда"
    /// <summary>
    /// Reference to a SafeDegree record, exported through the IP safe-degree setter; it can be
    /// reset to empty.
    /// </summary>
    [PropertyOrder(399)]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.SafeDegree, Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
    [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter), false)]
    public virtual SafeDegree DbSafeDegree { get; set; }

    /// <summary>
    /// The value list comes from SafeDegreeIkTypeValueListConverter. The "-" default lives only in
    /// the attribute, so a new instance holds null until a value is assigned.
    /// </summary>
    [PropertyOrder(400)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.LossIkDegree, Category = PlatformLocalizationDictionary.Environment, AllowFilter = true, DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
    [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter), false)]
    public string SafeDegreeIk { get; set; }

    /// <summary>
    /// Stored under the field name "IsExplSafe" rather than the property name, with EXPL_SAFE_NO as
    /// the declared default.
    /// </summary>
    [PropertyOrder(401)]
    [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.MatchUps, Category = PlatformLocalizationDictionary.Environment, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
    [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter), false)]
    public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

    /// <summary>
    /// Whether ExplodeLevel is shown is decided at runtime by the filter type named
    /// IsExplosionSafe.
    /// </summary>
    [PropertyOrder(402)]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.ClassB, Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
    [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
    [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter), false)]
    public ExplodeSafeLevel ExplodeLevel { get; set; }

    /// <summary>
    /// Reference to a ClimateTable record; virtual, so derived devices may override it, and it can
    /// be reset.
    /// </summary>
    [PropertyOrder(403)]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.Climate, Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
    [EvosProperty(typeof(EvosClimateMakingPropertySetter), false)]
    public virtual ClimateTable DbClimate { get; set; }

    /// <summary>
    /// Mass is kept as a string, so any numeric meaning is left to
    /// EvosProductMassInKgPropertySetter when the value is exported.
    /// </summary>
    [PropertyOrder(405)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DeviceMass, Category = PlatformLocalizationDictionary.Environment)]
    [EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
    public string Mass { get; set; }
    #endregion

    #region Свойства "Монтаж" устройства

    /// <summary>
    /// The initializer repeats the attribute's MOUNT_RAIL default, so newly created objects and
    /// default-value handling start from the same mount type.
    /// </summary>
    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.MountType, Category = PlatformLocalizationDictionary.Mounting, DefaultValue = ElControlRegisterDeviceMountType.MOUNT_RAIL)]
    public ElControlRegisterDeviceMountType MountType { get; set; } = ElControlRegisterDeviceMountType.MOUNT_RAIL;
    
    /// <summary>
    /// Edited with FlagedEnumEditor and shown only when the MountTypeRail filter allows it. It
    /// carries the field name "RailMountType" through DataOldMountRailField, and, as with
    /// MountType, its initializer matches the declared default SIZE_27X15.
    /// </summary>
    [PropertyOrder(501)]
    [Editor(typeof(FlagedEnumEditor), typeof(System.Windows.FrameworkElement))]
    [DataOldMountRailField("RailMountType")]
    [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible.MountTypeRail))]
    [DataFieldPrimitive(Text = ТипМонтажнойРейки, Category = PlatformLocalizationDictionary.Mounting, DefaultValue = ElMountRailType.SIZE_27X15)]
    public ElMountRailType RailMountTypeFlagged { get; set; } = ElMountRailType.SIZE_27X15;

    #endregion




}
