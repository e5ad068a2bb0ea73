/*
 * A catalog object for a box-type electrical installation product. It holds identity and document
 * fields, installation conditions, dimensions and a classifier code. Attributes on each property
 * drive the property grid order and category, how the value is stored, and which Evos property
 * setter exports it. The type-level attribute names DbGraphicProviderEvosProductPublisher for the
 * product as a whole. The interfaces re-expose stored fields: Width, Height and Depth come from
 * the Db dimensions, Category comes from DbSeries, and the 3D view and grid image come from the
 * linked graphic and image records. A static empty-object reference is shared by all instances.
 */
using System;
using System.Windows.Forms;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.EquipmentInstallation;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Properties;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using EvosProductAttribute = Prisarix.CAE.Db.Evos.Attributes.EvosProductAttribute;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using static Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible;
using EvosAttribute=Prisarix.CAE.Db.Evos.Attributes;

namespace Prisarix.ObjectLib.WireCommon.Db.DbFider
{
    [DataType(
        Name = "ElDbCase",
        Text = WireCommonLocalizationDictionary.РазветвительныеКоробки,
        Category = WireCommonLocalizationDictionary.ЭлектроустановочныеИзделия)]
    [EvosProductAttribute(typeof(DbGraphicProviderEvosProductPublisher<DbElDbCase>))]
    public sealed class DbElDbCase
        : DbObject,
        IPropertyGridImageProvider,
        IUrlProvider,
        IDbGraphicProvider,
        IObjectWithDimensions, BrineRiaExplosionSafeProvider, IDbBoxObject
    {
        /// <summary>
        /// The reference is written to a static property, so the most recent call sets it for every
        /// instance.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// This stays null until SetEmptyObject runs, and only this class can assign it.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name, Name = "Name", Main = true, Category = PlatformLocalizationDictionary.MainProperties)]
        [EvosAttribute.EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
        public override string DbName { get; set; } = String.Empty;

        /// <summary>
        /// The setter goes through the base SetCategoryChangedValue instead of plain assignment.
        /// This matters because the Category override returns DbSeries, so changing the series
        /// changes the category.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Series, Name = "Series", Category = PlatformLocalizationDictionary.MainProperties)]
        [EvosAttribute.EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
        public String DbSeries
        {
            get { return _dbSeries; }
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        } 
        /// <summary>
        /// The field starts empty, so Category is an empty string for a new object rather than
        /// null.
        /// </summary>
        private String _dbSeries = String.Empty; 

        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description, Name = "Description", Category = PlatformLocalizationDictionary.MainProperties, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public String DbDescription { get; set; } = String.Empty;

        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription, Name = "SpecDescription", Category = PlatformLocalizationDictionary.MainProperties)]
        [EvosAttribute.EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
        public String DbSpecDescription { get; set; } = String.Empty;
         
        /// <summary>
        /// Falls back to DbName when DbSpecDescription is null or empty. For example,
        /// DbSpecDescription "" with DbName "Box A" yields "Box A". A whitespace-only description
        /// such as " " is not empty, so it is returned as is.
        /// </summary>
        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.SpecificationDescription)]
        public String DbSpecDescriptionOrDbName => !String.IsNullOrEmpty(DbSpecDescription) ? DbSpecDescription : DbName;
         
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Document, Name = "DbDocument", Category = PlatformLocalizationDictionary.MainProperties)]
        [EvosAttribute.EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
        public String DbDocument { get; set; } = String.Empty;

        /// <summary>
        /// DbCode has no initializer, so unlike the string fields above it starts as null. The same
        /// holds for EtmCode, Manufacturer, Url, SafeDegreeIk and Mass.
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Code, Name = "Code", Category = PlatformLocalizationDictionary.MainProperties)]
        [EvosAttribute.EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public String DbCode { get; set; }

        /// <summary>
        /// This field is shown only for the EvviVel CAD platform and has no Evos setter, so it is
        /// not exported.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCode, Category = PlatformLocalizationDictionary.MainProperties, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Name = "Manufacturer", Category = PlatformLocalizationDictionary.MainProperties)]
        [EvosAttribute.EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; }

        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.UrlText, Name = "Url", Category = PlatformLocalizationDictionary.MainProperties, Description = PlatformLocalizationDictionary.UrlDescription, EditorType = typeof(UrlEditor))]
        [EvosAttribute.EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
        public String Url { get; set; }

        /// <summary>
        /// DataFieldParent links to another record rather than storing a value, and
        /// HasResetMenuItem offers a way to clear the link.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.HouseView, Category = PlatformLocalizationDictionary.MainProperties, HasResetMenuItem = true)]

        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Returns the same DbGraphic instance through the IDbGraphic interface. It is null when no
        /// graphic is linked.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        /// <summary>
        /// DataOldImageFieldName maps the older stored field name "DbImage" onto this property.
        /// </summary>
        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.MainProperties, MainImage = true, HasResetMenuItem = true)]
        [DataOldImageFieldName("DbImage")]
        public DbImages DbImageRef { get; set; }

        #region BOXModel
        [PropertyOrder(199)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.InstallationMethod, Category = PlatformLocalizationDictionary.InstallationConditions, DefaultValue = InstWallEnum.INST_HIDE)]
        [EvosAttribute.EvosProperty(typeof(EvosInstallationTypePropertySetter), false)]
        public InstWallEnum DbInstType { get; set; }

        [PropertyOrder(200)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.SafeDegree, Category = PlatformLocalizationDictionary.InstallationConditions, HasResetMenuItem = true)]
        [EvosAttribute.EvosProperty(typeof(EvosSafeDegreeIpPropertySetter), false)]
        public SafeDegree DbSafeDegree { get; set; }

        /// <summary>
        /// The IK degree is plain text with a data default of "-". Its choices come from
        /// SafeDegreeIkTypeValueListConverter rather than an enum.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.SafeDegreeIk, Category = PlatformLocalizationDictionary.InstallationConditions, AllowFilter = true, DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
        [EvosAttribute.EvosProperty(typeof(EvosSafeDegreeIkPropertySetter), false)]
        public String SafeDegreeIk { get; set; }

        /// <summary>
        /// The stored name "IsExplSafe" differs from the property name. Renaming either side
        /// changes which stored value is read.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.PresenceOfExplosionProtection, Category = PlatformLocalizationDictionary.InstallationConditions, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        [EvosAttribute.EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter), false)]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

        /// <summary>
        /// DynamicPropertyFilter points at the IsExplosionSafe filter type, brought in by the
        /// static using of PropertyVisible. It controls when the marking is shown, based on the
        /// explosion-protection flag above.
        /// </summary>
        [PropertyOrder(203)]
        [DynamicPropertyFilter(typeof(IsExplosionSafe))]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.MarkingOfExplosionProtection, Category = PlatformLocalizationDictionary.InstallationConditions, HasResetMenuItem = true)]
        [EvosAttribute.EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter), false)]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        [PropertyOrder(204)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.ClimaticMaking, Category = PlatformLocalizationDictionary.InstallationConditions, HasResetMenuItem = true)]
        [EvosAttribute.EvosProperty(typeof(EvosClimateMakingPropertySetter), false)]
        public ClimateTable DbClimate { get; set; }
        
        /// <summary>
        /// Mass is kept as text. Nothing here parses or checks it before it reaches the kilogram
        /// setter.
        /// </summary>
        [PropertyOrder(205)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Name = "Mass", Category = PlatformLocalizationDictionary.InstallationConditions)]
        [EvosAttribute.EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
        public String Mass { get; set; }
        #endregion

        #region DesignProps

        /// <summary>
        /// Dimensions are doubles defaulting to 0. They are passed through unchanged by the
        /// IObjectWithDimensions members below.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Design)]
        [EvosAttribute.EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]
        public double DbHeight { get; set; }

        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Design)]
        [EvosAttribute.EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]
        public double DbWidth { get; set; }

        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.LengthOrDepth, Category = PlatformLocalizationDictionary.Design)]
        [EvosAttribute.EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
        public double DbDepth { get; set; }

        #endregion

        #region Сведения о товаре

        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassifierCode, Category = PlatformLocalizationDictionary.ProductInformation)]
        public string DbClassificatorCode { get; set; } = String.Empty;


        #endregion

        #region Интерфейс IObjectWithDimensions
        /// <summary>
        /// These map directly to the stored fields with no unit conversion. Changing DbWidth,
        /// DbHeight or DbDepth changes what dimension consumers see.
        /// </summary>
        public double Width => DbWidth;
        public double Height => DbHeight;
        public double Depth => DbDepth;
        #endregion
          
        #region IPropertyGridImageProvider Members
        /// <summary>
        /// Category is computed from DbSeries and is exported through EvosCategoryPropertySetter.
        /// </summary>
        [EvosAttribute.EvosProperty(typeof(EvosCategoryPropertySetter), false)]
        public override String Category => DbSeries;

        /// <summary>
        /// This is an explicit interface member, so it is reachable only through
        /// IPropertyGridImageProvider. It yields null when no image record is linked.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        /// <summary>
        /// Within this class, the event is raised only through InvokePropertyGridImageChanged.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            // The handler is copied to a local before the null check, so a subscriber leaving
            // between the check and the call cannot cause a null dereference.
            var handler = PropertyGridImageChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
