/*
 * Defines the catalog record type for push button stations, registered by DataTypeAttribute under
 * the name ElPushButtonStation. Each property carries attributes that give its property-grid
 * order, caption and category, and, where present, the Evos property setter used when the object
 * is exported. Besides the stored fields, it exposes derived values. Category follows DbSeries,
 * Width/Height/Depth expose the Db dimensions for IObjectWithDimensions, Db3dView exposes the
 * graphic reference, and the property-grid image comes from DbImageRef.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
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

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    [DataTypeAttribute(Name = "ElPushButtonStation", Text = ElsLocalizationDictionary.PushButtonStations, Category = ElsLocalizationDictionary.ПриборыКонтроляИУчета)]
    [EvosProductAttribute(typeof(DbGraphicProviderEvosProductPublisher<DbElPushButtonStation>), null)]
    public sealed class DbElPushButtonStation : DbObject, Kit.PropertyPage.IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions, WireCommon.Db.DbEnvironment.BrineRiaExplosionSafeProvider
    {
        /// <summary>
        /// The given object is stored in the static EmptyObjRef, so it is shared by every
        /// DbElPushButtonStation instance and the last call wins.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Null until SetEmptyObject has been called, because the setter is private and only
        /// SetEmptyObject assigns it.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        string _dbSeries = string.Empty;
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Series, Name = "Series", Category = PlatformLocalizationDictionary.Специфицирование)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
        public string DbSeries
        {
            get => _dbSeries;
            // The setter goes through SetCategoryChangedValue rather than plain assignment because
            // Category returns DbSeries, so a new series also changes the category.
            set => SetCategoryChangedValue(ref _dbSeries, value);
        }

        [SpecField(Text = PlatformLocalizationDictionary.DbSpecDescriptionOrDbName)]
        public string DbSpecDescriptionOrDbName => !String.IsNullOrEmpty(DbSpecDescription) ? DbSpecDescription : DbName;

        /// <summary>
        /// The second EvosProperty argument is true here and on Manufacturer, and false on the
        /// other exported properties of this class.
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Code, Name = "Code", Category = PlatformLocalizationDictionary.Специфицирование)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string DbCode { get; set; }

        /// <summary>
        /// Shown only for the ENS application on the EvviVel platform, and not exported through an
        /// Evos setter.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCode, Category = PlatformLocalizationDictionary.Специфицирование, Application = new [] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Name = "Manufacturer", Category = PlatformLocalizationDictionary.Специфицирование)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; }

        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Url, Name = "Url", Category = PlatformLocalizationDictionary.Специфицирование, Description = PlatformLocalizationDictionary.UrlPropertyDescription, EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
        public string Url { get; set; }

        /// <summary>
        /// The same reference is returned by Db3dView as an IDbGraphic. HasResetMenuItem lets the
        /// grid clear it.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.DbGraphicRef, Category = PlatformLocalizationDictionary.Специфицирование, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        public IDbGraphic Db3dView => DbGraphicRef;

        /// <summary>
        /// Width, Height and Depth are read-only views onto DbWidth, DbHeight and DbDepth, which
        /// hold the stored values in the GabaritSm category.
        /// </summary>
        public double Width => DbWidth;

        public double Height => DbHeight;

        public double Depth => DbDepth;

        /// <summary>
        /// DataOldImageFieldName links the stored field name DbImage to this property, and
        /// MainImage marks it as the record's main image.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.DbImage, Category = PlatformLocalizationDictionary.Специфицирование, MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        /// <summary>
        /// A plain int with AllowFilter, so it is 0 when never set.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоличествоКнопок, Name = "ButtonCount", Category = PlatformLocalizationDictionary.Основные, AllowFilter = true)]
        public int ButtonCount { get; set; }

        [PropertyOrder(299)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbSafeDegree, Category = PlatformLocalizationDictionary.ОсобыеУсловияПримениения, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter), false)]
        public SafeDegree SafeDegree { get; set; }
        
        /// <summary>
        /// Starts as "-" and is edited through the value list supplied by
        /// SafeDegreeIkTypeValueListConverter rather than as free text.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.DbSafeDegreeIk, Category = PlatformLocalizationDictionary.ОсобыеУсловияПримениения, AllowFilter = true, DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
        [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter), false)]
        public string SafeDegreeIk { get; set; }

        /// <summary>
        /// Defaults to EXPL_SAFE_NO. It is exported separately from ExplodeLevel, through its own
        /// setter.
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.IsExplSafe, Category = PlatformLocalizationDictionary.ОсобыеУсловияПримениения, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter), false)]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }
        
        /// <summary>
        /// Whether the grid shows this property is decided by the dynamic filter type
        /// PropertyVisible.IsExplosionSafe.
        /// </summary>
        [PropertyOrder(302)]
        [Kit.Reflection.DynamicPropertyFilterAttribute(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbExplodeSaveLevel, Category = PlatformLocalizationDictionary.ОсобыеУсловияПримениения, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter), false)]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        [PropertyOrder(303)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbClimate, Category = PlatformLocalizationDictionary.ОсобыеУсловияПримениения, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosClimateMakingPropertySetter), false)]
        public ClimateTable Climate { get; set; }

        /// <summary>
        /// Mass is stored as free text, unlike the double dimensions, so this class does no numeric
        /// parsing or unit conversion on it.
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Name = "Mass", Category = PlatformLocalizationDictionary.ОсобыеУсловияПримениения)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
        public string Mass { get; set; }

        /// <summary>
        /// PropertyOrder 500 is also used by DbClassificatorCode, which sits in a different
        /// category.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.GabaritSm)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]
        public double DbHeight { get; set; }

        [PropertyOrder(501)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbWidth, Category = PlatformLocalizationDictionary.GabaritSm)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]
        public double DbWidth { get; set; }

        [PropertyOrder(502)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbDepth, Category = PlatformLocalizationDictionary.GabaritSm)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
        public double DbDepth { get; set; }

        [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
        public override string Category => DbSeries;

        /// <summary>
        /// Returns null when no image reference is set, instead of throwing.
        /// </summary>
        Kit.ImageContainer.IImageSource Kit.PropertyPage.IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Raises PropertyGridImageChanged with EventArgs.Empty. The null-conditional call makes it
        /// a no-op when nothing is subscribed.
        /// </summary>
        private void InvokePropertyGridImageChanged()
        {
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name, Name = "Name", Main = true, Category = PlatformLocalizationDictionary.Специфицирование)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
        public override string DbName { get; set; } = string.Empty;

        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description, Name = "Description", Category = PlatformLocalizationDictionary.Специфицирование, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription, Name = "SpecDescription", Category = PlatformLocalizationDictionary.Специфицирование)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// The classificator code also has no EvosProperty and sits in its own category.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode, Category = PlatformLocalizationDictionary.További)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary>
        /// The normative document reference starts empty and is exported through
        /// EvosProductNormativeDocumentPropertySetter.
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbDocument, Name = "DbDocument", Category = PlatformLocalizationDictionary.Специфицирование)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
        public string DbDocument { get; set; } = string.Empty;
    }
}
