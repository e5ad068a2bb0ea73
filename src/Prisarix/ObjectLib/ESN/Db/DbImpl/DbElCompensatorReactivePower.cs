/*
 * Defines a catalog database record for a reactive power compensation unit. It is a DbObject whose
 * public properties hold general data (names, descriptions, series, codes, manufacturer, link, 3D
 * graphic, image), electrical ratings, safety and climate data, mass and overall dimensions. The
 * attributes on each property drive the property grid through its order, category, editor,
 * converter and default. Where an EvosProperty is present, it names the setter type that exports
 * that value to the Evos product catalog. Category is read straight from DbSeries, and the image
 * and graphic references are surfaced through interface members; beyond these pass-through members
 * the class holds no logic.
 */
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;
using System.ComponentModel;
using static Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// DataType registers the record under the name ElCompensatorReactivePower with a localized
    /// caption and group. EvosProductAttribute points the publisher at this same type through the
    /// generic DbGraphicProviderEvosProductPublisher, matching the IDbGraphicProvider interface the
    /// class implements.
    /// </summary>
    [DataType(Name = "ElCompensatorReactivePower", Text = ElsLocalizationDictionary.УстановкиКомпенсацииРеактивнойМощности, Category = ElsLocalizationDictionary.Трансформаторы_РеакторыИУКРМ)]
    [EvosProductAttribute(typeof(DbGraphicProviderEvosProductPublisher<DbElCompensatorReactivePower>))]
    public sealed class DbElCompensatorReactivePower : DbObject, IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions, BrineRiaExplosionSafeProvider
    {
        /// <summary>
        /// Static, so it is shared by every instance: whichever instance last receives
        /// SetEmptyObject sets the empty reference for the whole type. It stays null until the
        /// first such call.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// Override of the base hook; it stores the given object in the static EmptyObjRef rather
        /// than on this instance.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        #region Props

        /// <summary>
        /// Main = true marks this as the main common field. Order 100 puts it first, and the
        /// 100-range orders keep the common fields together ahead of the 200-range electrical ones.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = Name,
                            Category = CommonParameters_Category,
                            Main = true)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), isAttributeOfVendor: false)]
        public override string DbName { get; set; }

        #region SpecDescription prop

        /// <summary>
        /// Value for the specification that falls back to DbName when DbSpecDescription is null or
        /// empty. For example, with DbSpecDescription at its default "" and DbName "Unit A", it
        /// returns "Unit A"; once DbSpecDescription is "Unit A 0.4 kV", that text is returned
        /// instead.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.DbName)]
        public string DbSpecDescriptionOrDbName => string.IsNullOrEmpty(DbSpecDescription) ?
                                                    DbName : DbSpecDescription;

        #endregion SpecDescription prop

        /// <summary>
        /// Multiline editor with a 4096-character limit; initialized to empty so a new record never
        /// holds null here.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = Description,
                            Name = "Description",
                            Category = CommonParameters_Category,
                            EditorType = typeof(MultilineEditor),
                            MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to empty, which makes DbSpecDescriptionOrDbName report DbName until this is
        /// filled.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = SpecDescription,
                            Name = "SpecDescription",
                            Category = CommonParameters_Category)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), isAttributeOfVendor: false)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// Its stored Name is DbDocument, keeping the Db prefix that the neighbouring fields' Name
        /// values drop.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = Document,
                            Name = "DbDocument",
                            Category = CommonParameters_Category)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), isAttributeOfVendor: false)]
        public string DbDocument { get; set; } = string.Empty;

        #region Series prop

        /// <summary>
        /// Backing field for DbSeries and therefore for Category; it starts empty, so both read as
        /// empty on a new record.
        /// </summary>
        private string _dbSeries = string.Empty;

        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = Series,
                            Name = "Series",
                            Category = CommonParameters_Category)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter), isAttributeOfVendor: false)]
        public string DbSeries
        {
            get
            {
                return _dbSeries;
            }
            set
            {
                // Assigns through the base-class SetCategoryChangedValue helper by reference
                // instead of a plain assignment; Category returns this same value, so a series
                // change is also a category change.
                SetCategoryChangedValue(ref _dbSeries, value);
            }
        }

        #endregion Series prop

        /// <summary>
        /// Only DbCode and Manufacturer pass isAttributeOfVendor: true to their Evos setters; every
        /// other exported property in this class passes false.
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = Code,
                            Name = "Code",
                            Category = CommonParameters_Category)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), isAttributeOfVendor: true)]
        public string DbCode { get; set; }

        /// <summary>
        /// This field applies only to the Etm application on the Evvivel platform.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCode,
                            Category = CommonParameters_Category,
                            Application = new[] { ApplicationTypeEnum.Electrica },
                            CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer,
                            Category = CommonParameters_Category)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), isAttributeOfVendor: true)]
        public string Manufacturer { get; set; }

        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = ManufacturerSite,
                            Name = "Url",
                            Category = CommonParameters_Category,
                            Description = ManufacturerSiteDescription,
                            EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), isAttributeOfVendor: false)]
        public string Url { get; set; }

        #region DbGraphicRef prop

        /// <summary>
        /// HasResetMenuItem lets the grid offer a reset for this reference; Db3dView below exposes
        /// the same object to IDbGraphicProvider callers.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldParent(Text = Graphic3dView,
                         Category = CommonParameters_Category,
                         HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Returns the same object as DbGraphicRef, typed as IDbGraphic; it is null when no graphic
        /// is set.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        #endregion DbGraphicRef prop

        #region DbImage prop

        /// <summary>
        /// DataOldImageFieldName links the older field name DbImage to this property. MainImage
        /// marks it as the record's main picture, which PropertyGridImage reads.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(Text = Image,
                          Category = CommonParameters_Category,
                          MainImage = true,
                          HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        #endregion DbImage prop

        /// <summary>
        /// New records start at 380 here, while the power ratings and stage count below start at 0.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Напряжение_В,
                             Category = Electrical_Category)]
        public double DbVoltage { get; set; } = 380;

        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НоминальнаяМощность_КВАр,
                             Category = Electrical_Category)]
        public double DbPower { get; set; }

        /// <summary>
        /// Stored independently of DbPower and DbCountStageOfRegulation; no relation among the
        /// three is computed in this class.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НоминальнаяМощностьСтупениРегулирования_КВАр,
                             Category = Electrical_Category)]
        public double DbStageOfRegulationPower { get; set; }

        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоличествоСтупенейРегулирования,
                             Category = Electrical_Category)]
        public int DbCountStageOfRegulation { get; set; }

        #region SafeDegree prop

        /// <summary>
        /// Order 299 places this protection group just ahead of the other safety fields at 300 and
        /// up.
        /// </summary>
        [PropertyOrder(299)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.SafeLevelLabel,
                          Category = Безопасность,
                          HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter), false)]
        public SafeDegree SafeDegree { get; set; }

        /// <summary>
        /// Values come from the list supplied by SafeDegreeIkTypeValueListConverter, with "-" as
        /// the default; AllowFilter makes the field usable as a filter.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.СтепеньЗащитыOтFBegriffIk10,
                        Category = Безопасность,
                        TypeConverter = typeof(SafeDegreeIkTypeValueListConverter),
                        AllowFilter = true,
                        DefaultValue = "-")]
        [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter), isAttributeOfVendor: false)]
        public string SafeDegreeIk { get; set; }

        #endregion SafeDegree prop

        /// <summary>
        /// Stored under the name IsExplSafe and defaults to EXPL_SAFE_NO.
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВзрывозащищенноеИсполнение,
                            Category = Безопасность,
                            Name = "IsExplSafe",
                            DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter), isAttributeOfVendor: false)]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

        #region Explosion Level

        /// <summary>
        /// Whether the grid shows this field is decided at runtime by the filter type given in
        /// DynamicPropertyFilter, not fixed by the attributes alone.
        /// </summary>
        [PropertyOrder(302)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.УровеньВзрывозащиты,
                    Category = Безопасность,
                    HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter), false)]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        #endregion Explosion Level

        #region Climtic prop

        [PropertyOrder(303)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.УсловияЭксплуатацииИсполнения,
                        Category = Безопасность,
                        HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosClimateMakingPropertySetter), false)]
        public ClimateTable Climate { get; set; }

        #endregion Climtic prop

        /// <summary>
        /// Mass is kept as text rather than a number, although it is exported through the
        /// mass-in-kg setter; it is filed under the safety category.
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса_кг,
                            Category = Безопасность)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter), isAttributeOfVendor: false)]
        public string Mass { get; set; }

        #region Dimensions

        /// <summary>
        /// Height, Width and Depth form the dimensions group at orders 400 to 402, each exported by
        /// its own dimension setter.
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = HeightGabaritProp,
                    Name = "Height",
                    Category = Размеры)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), isAttributeOfVendor: false)]
        public double Height { get; set; }

        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = WidthGabaritProp,
                            Name = "Width",
                            Category = Размеры)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), isAttributeOfVendor: false)]
        public double Width { get; set; }

        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth,
                            Name = "Depth",
                            Category = Размеры)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), isAttributeOfVendor: false)]
        public double Depth { get; set; }

        #endregion Dimensions

        #region IDbObjectEvosProduct implementation

        /// <summary>
        /// Read-only mirror of DbSeries; the Evos category setter exports it, so the catalog
        /// category always equals the current series.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
        public override string Category => DbSeries;

        #endregion IDbObjectEvosProduct implementation

        #region IPropertyGridImageProvider implementation

        /// <summary>
        /// Explicit interface member that yields null when DbImageRef is null, otherwise the image
        /// held in it.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Raises PropertyGridImageChanged with this object as sender and empty arguments; the
        /// null-conditional call does nothing when no handler is attached.
        /// </summary>
        private void OnPropertyGridImageChanged()
        {
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion IPropertyGridImageProvider implementation

        /// <summary>
        /// Classifier code on the information tab at order 500, the highest order in the class; it
        /// starts empty.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = CatalogCode,
                    Category = InformationTab)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        #endregion Props
    }
}
