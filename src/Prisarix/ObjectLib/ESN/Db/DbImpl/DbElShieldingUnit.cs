/*
 * Describes a catalog database record for a shielding unit: a sealed class of attributed
 * properties, plus a small tree-view filter class bound to that record type. Each property's
 * attributes set its place and group on the property page, its stored field name and its default.
 * Properties that also carry an EvosProperty attribute are linked to a catalog-side setter type. A
 * few members are computed from others: DbName's setter also updates Text, Category returns
 * DbSeries, and Width, Height and Depth return the stored dimensions. These let the object be used
 * through its dimension, graphic and image-provider interfaces.
 */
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
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using Prisarix.Kit.ImageContainer;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// DbConverter is applied twice, once with DbFiderConverter and once with
    /// DbFiderKitItemConverter. The EvosProduct attribute names a publisher type that is closed
    /// over this class.
    /// </summary>
    [ItemSerializable]
    [DbConverter(typeof(DbFiderConverter))]
    [DbConverter(typeof(DbFiderKitItemConverter))]
    [DataType(Name = "ElShieldingUnit", Text = ElsLocalizationDictionary.BoxesWithTransformer, Category = ElsLocalizationDictionary.Switchgears), EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElShieldingUnit>))]
    public sealed class DbElShieldingUnit : DbObjectKitFiderListProvider, IFiderDbBusOld, IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions, BrineRiaExplosionSafeProvider
    {
        /// <summary>
        /// This is a backing field rather than an auto-property, so that the DbName setter can
        /// update Text in the same assignment.
        /// </summary>
        private string _dbName;
        /// <summary>
        /// The value is stored in a static property, so it is shared by every instance. Each call
        /// replaces whatever an earlier call stored.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;
        /// <summary>
        /// Only SetEmptyObject can set this, because the setter is private. It stays null until
        /// SetEmptyObject is first called.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
        
        /// <summary>
        /// Each assignment to DbName also assigns Text, even when the value has not changed. This
        /// keeps the inherited Text equal to the name.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.MainCat, Main = true)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
        public override string DbName { get => _dbName; set { _dbName = value; Text = value; } }

        /// <summary>
        /// Starts as an empty string rather than null. Category returns this value, so a new object
        /// reports an empty category until a series is set.
        /// </summary>
        private string _dbSeries = string.Empty;
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.SeriesCap, Name = "Series", Category = PlatformLocalizationDictionary.MainCat)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter))]
        public string DbSeries { get => _dbSeries; set => SetCategoryChangedValue(ref _dbSeries, value); }
        
        /// <summary>
        /// The description uses a multiline editor and allows at most 4096 characters. It has no
        /// EvosProperty attribute.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DepartmentnalDescriptionCap, Name = "Description", Category = PlatformLocalizationDictionary.MainCat, EditorType = typeof(Wpf.PropertyGrid.Editors.MultilineEditor), MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        /// <summary>
        /// Falls back to DbName when the spec description is null or empty. For example, with
        /// DbSpecDescription = "" and DbName = "X", it returns "X".
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.DbInvoice)]
        public string DbSpecDescriptionOrDbName => string.IsNullOrEmpty(DbSpecDescription) ? DbName : DbSpecDescription;

        /// <summary>
        /// Defaults to an empty string, so DbSpecDescriptionOrDbName returns DbName until this is
        /// filled in.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription, Name = "SpecDescription", Category = PlatformLocalizationDictionary.MainCat)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter))]
        public string DbSpecDescription { get; set; } = string.Empty;
        
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Document, Name = "DbDocument", Category = PlatformLocalizationDictionary.MainCat)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter))]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// Unlike the fields above it, the vendor code has no initializer, so it is null on a new
        /// object.
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.VendorCode, Name = "Code", Category = PlatformLocalizationDictionary.MainCat)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), external: true)]
        public string DbCode { get; set; }

        /// <summary>
        /// The attribute limits this field to the Electrica application and the EvviVel platform.
        /// No Evos setter is attached to it.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCode, Category = PlatformLocalizationDictionary.MainCat, Application = new ApplicationTypeEnum[] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }
        
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Category = PlatformLocalizationDictionary.MainCat)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), external: true)]
        public string Manufacturer { get; set; }

        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Url, Name = "Url", Category = PlatformLocalizationDictionary.MainCat, Description = PlatformLocalizationDictionary.Http, EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter))]
        public string Url { get; set; }

        /// <summary>
        /// The reset menu item allows the graphic reference to be cleared. When it is cleared,
        /// Db3dView also returns null.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Graphic, Category = PlatformLocalizationDictionary.MainCat, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Returns the same reference as DbGraphicRef, seen through the IDbGraphic interface.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        /// <summary>
        /// Width, Height and Depth are read-only views of DbWidth, DbHeight and DbDepth, for
        /// callers that use the object through its dimension interface.
        /// </summary>
        public double Width => DbWidth;

        public double Height => DbHeight;

        public double Depth => DbDepth;

        /// <summary>
        /// DataOldImageFieldName maps a field stored under the older name "DbImage" onto this
        /// property. MainImage marks it as the object's main image.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.MainCat, MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.NominalPower, DefaultValue = 0, Category = PlatformLocalizationDictionary.ParamCat)]
        public double NominalPower { get; set; }
        
        /// <summary>
        /// The initializer matches the attribute's DefaultValue, so a newly built object already
        /// holds THREE.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.PhaseCount, DefaultValue = PhaseCountEnum.THREE, Category = PlatformLocalizationDictionary.ParamCat, AllowFilter = true)]
        public PhaseCountEnum PhaseCount { get; set; } = PhaseCountEnum.THREE;

        /// <summary>
        /// The initializer of 220 repeats the attribute default, so code and metadata agree on new
        /// objects.
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.RatedVoltageOfHVWinding_V, Category = PlatformLocalizationDictionary.ParamCat, DefaultValue = 220)]
        public double VoltageUp { get; set; } = 220;
        
        /// <summary>
        /// Stored data that still has the old "VoltageDown" enum field is converted into this
        /// double by ElShieldingUnitVoltageScaleConverter. A new object starts at 36, matching
        /// DefaultValue.
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.RatedVoltageOfLVWinding_V, Category = PlatformLocalizationDictionary.ParamCat, DefaultValue = 36)]
        [DataOldEnumFieldName("VoltageDown", typeof(ElShieldingUnitVoltageScaleConverter))]
        public double VoltageDownValue { get; set; } = 36;
        
        /// <summary>
        /// This property has a DefaultValue of LEAD_UP but no initializer. Its C# initial value is
        /// therefore the enum's zero value, which need not be LEAD_UP.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.CableEntry, Category = PlatformLocalizationDictionary.InstallationCat, DefaultValue = ElCableLeadEnum.LEAD_UP)]
        public ElCableLeadEnum CableLeadIn { get; set; }

        [PropertyOrder(301)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DegreeOfProtection_IP, Category = PlatformLocalizationDictionary.InstallationCat, HasResetMenuItem = true, AllowFilter = true)]
        [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter))]
        public SafeDegree DbSafeDegree { get; set; }

        /// <summary>
        /// Stored as a string whose choices come from SafeDegreeIkTypeValueListConverter. The
        /// attribute default is "-", but a newly built object holds null.
        /// </summary>
        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.DegreeOfProtection_Ik, Category = PlatformLocalizationDictionary.InstallationCat, AllowFilter = true, DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
        [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter))]
        public string SafeDegreeIk { get; set; }
        
        /// <summary>
        /// The stored field name is "IsExplSafe", which differs from the property name.
        /// ExplodeLevel's visibility filter is keyed to this value.
        /// </summary>
        [PropertyOrder(303)]
        [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.IsExplosionSafe, Category = PlatformLocalizationDictionary.InstallationCat, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter))]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }
        
        /// <summary>
        /// DynamicPropertyFilter ties whether this property is shown to the explosion-safety case
        /// type, so the level editor can be hidden when it does not apply.
        /// </summary>
        [PropertyOrder(304)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.ExplodeSafeLevel, Category = PlatformLocalizationDictionary.InstallationCat, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter))]
        public ExplodeSafeLevel ExplodeLevel { get; set; }
        
        [PropertyOrder(305)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.OperatingConditionsInTermsOfClimate, Category = PlatformLocalizationDictionary.InstallationCat, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosClimateMakingPropertySetter))]
        public ClimateTable DbClimate { get; set; }

        /// <summary>
        /// Mass is kept as free text rather than a number, so no unit conversion or range check
        /// happens here.
        /// </summary>
        [PropertyOrder(306)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.MassInKgCap, Name = "Mass", Category = PlatformLocalizationDictionary.InstallationCat)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter))]
        public string Mass { get; set; }

        /// <summary>
        /// These three stored dimensions feed Height, Width and Depth above. Depth is bound to the
        /// Evos "length or depth" setter.
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.HeightCap, Category = PlatformLocalizationDictionary.DimensionsCat)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter))]
        public double DbHeight { get; set; }
        
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.WidthCap, Category = PlatformLocalizationDictionary.DimensionsCat)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter))]
        public double DbWidth { get; set; }
        
        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DepthCap, Category = PlatformLocalizationDictionary.DimensionsCat)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter))]
        public double DbDepth { get; set; }
        
        /// <summary>
        /// Defaults to an empty string. The field has no Evos setter.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificationCodeCap, Category = PlatformLocalizationDictionary.OtherCat)]
        public string DbClassificatorCode { get; set; } = string.Empty;
        
        /// <summary>
        /// Child records are linked back through their "ShieldUnitParent" field, and their order is
        /// kept. The list is hidden from the property page by Visible = false and is null until
        /// something assigns it.
        /// </summary>
        [DataFieldChild(Name = "FiderList", Text = ElsLocalizationDictionary.Fiders, RelationField = "ShieldUnitParent", EditorType = typeof(UnionsEditor), IsPrivateRef = true, Category = PlatformLocalizationDictionary.CommmandsSetCat, IsOrdered = true, Visible = false)]
        public List<DbElFider> FiderListOld { get; set; }
        
        /// <summary>
        /// The category is the series. That is why DbSeries is written through
        /// SetCategoryChangedValue rather than a plain assignment.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter))]
        public override string Category => DbSeries;

        /// <summary>
        /// This is an explicit interface implementation, so it is only reachable through
        /// IPropertyGridImageProvider. It returns null when DbImageRef is null.
        /// </summary>
        Prisarix.Kit.ImageContainer.IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Raises PropertyGridImageChanged with this object as the sender. It does nothing when
        /// there are no subscribers, and nothing in this class calls it.
        /// </summary>
        public void OnPropertyGridImageChanged(EventArgs e) => PropertyGridImageChanged?.Invoke(this, e);

        /// <summary>
        /// Builds a new one-element list on every access, so callers cannot change a shared
        /// instance.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { ElectricaImages.Box };
    }

    /// <summary>
    /// Marked with ShowControlFilter. Its only behaviour is to pass the DbElShieldingUnit type to
    /// the base tree filter.
    /// </summary>
    [ShowControlFilter]
    public sealed class DbElShieldingUnitShowTreeControlFilter : ShowTreeControlFilter
    {
        public DbElShieldingUnitShowTreeControlFilter() : base(typeof(DbElShieldingUnit)) { }
    }
}
