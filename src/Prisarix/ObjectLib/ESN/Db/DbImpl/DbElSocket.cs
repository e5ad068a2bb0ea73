/*
 * Defines the catalog record for an electrical socket and the rule for choosing a default graphic
 * for one. DbElSocket holds catalog, electrical, protection, explosion and dimension fields. Their
 * attributes give the property grid each field's order, category and editor and, where present,
 * bind an Evos property setter type to the field. Several values have no storage of their own and
 * are rebuilt from stored fields on every read: the full name, the pole representation, the
 * category and the dimension accessors. DbElSocketDefaultGraphicProvider compares two sockets by
 * part count and installation type only to decide whether they are compatible.
 */
using System;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.AcElectricalEquipment;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Socket;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.EquipmentInstallation;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    [DataTypeOldName("Розетка")]
    [DataType(Name = "DbElSocket", Text = ElsLocalizationDictionary.Sockets, Category = WireCommonLocalizationDictionary.Category_Fider)]
    [EvosProductAttribute(typeof(DbGraphicProviderEvosProductPublisher<DbElSocket>))]
    public sealed class DbElSocket : DbObject, IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider,
        IObjectWithDimensions, BrineRiaExplosionSafeProvider
    {
        /// <summary>
        /// Stores the given object in the static EmptyObjRef, so the reference is shared by every
        /// DbElSocket instance and each call replaces the one stored before.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// Returns DbTitle as supplied by the base class, not the composed DbNameFull.
        /// </summary>
        public override string ToString()
        {
            return DbTitle;
        }

        [PropertyOrder(99)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.FullName, Name = "FullName", Main = true, Category = PlatformLocalizationDictionary.Category_Catalog, ReadOnly = true)]
        [EvosPropertyAttribute(typeof(EvosProductNameAndPartNamePropertySetter), false)]

        public string DbNameFull
        {
            // Rebuilds the name on each read from the current field values. It starts with the
            // ElsLocalizationDictionary._Р text, then adds the installation marker, the part
            // count, the voltage, the current, an optional earth marker and the IP degree, and
            // closes with ']'.
            get
            {
                string installType = ElsLocalizationDictionary._Р.GetLocalizedString();
                // Only INST_OPEN and INST_HIDE add a marker. Any other installation type adds
                // nothing here, so the part count follows the prefix directly.
                switch (DbInstType)
                {
                    case InstWallEnum.INST_OPEN:
                        installType += ElsAbbreviationLocalizationDictionary.Lighting.GetLocalizedString();
                        break;
                    case InstWallEnum.INST_HIDE:
                        installType += ElsLocalizationDictionary.О.GetLocalizedString();
                        break;
                }

                // The count printed here is at least 1, because the SocketPartCount setter rejects
                // values of zero or less.
                installType += SocketPartCount + "-";

                // Voltage and current are both formatted with DoubleParser.ToString and each is
                // followed by its own localized unit suffix.
                installType += DoubleParser.ToString(DbVoltage, null) + ElsLocalizationDictionary.В_.GetLocalizedString();

                installType += DoubleParser.ToString(DbInom, null) + ElsLocalizationDictionary.А_.GetLocalizedString();

                if (HasEarth)
                    installType += "PE-";

                // With no SafeDegree assigned the text falls back to IPXX; otherwise the Degree of
                // the assigned object is used.
                if (DbSafeDegree == null)
                    installType += "IPXX]";
                else
                        installType += DbSafeDegree.Degree + "]";

                // Example: DbName empty, an installation type other than open or hidden, 2 parts,
                // 220 V, 16 A, HasEarth true and no SafeDegree give the _Р text, then '2-', '220'
                // plus the В_ text, '16' plus the А_ text, 'PE-' and 'IPXX]'. A non-empty DbName
                // is put in front, followed by one space.
                if (string.IsNullOrEmpty(DbName))
                    return installType;

                return DbName + " " + installType;
            }
            // Assignments are discarded, so the value always comes from the getter and cannot
            // drift from the fields it is built from.
            set
            {
                // Ничего не делаем
            }
        }

        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name, Name = "Name", Category = PlatformLocalizationDictionary.Category_Catalog)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>
        /// Changes go through SetCategoryChangedValue because Category, in the Evos block below,
        /// returns DbSeries.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Series, Name = "Series", Category = PlatformLocalizationDictionary.Category_Catalog)]
        public string DbSeries
        {
            get => _dbSeries;
            set => SetCategoryChangedValue(ref _dbSeries, value);
        }

        private string _dbSeries = string.Empty;

        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Descr2, Name = "Description", Category = PlatformLocalizationDictionary.Category_Catalog,
            EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription, Name = "SpecDescription", Category = PlatformLocalizationDictionary.Category_Catalog)]
        [EvosPropertyAttribute(typeof(EvosSpecificationDescriptionPropertySetter), false)]
        public string DbSpecDescription { get; set; } = string.Empty;

        [SpecField(Text = PlatformLocalizationDictionary.SpecDescriptionOrName)]
        public string DbSpecDescriptionOrDbName
        {
            // Returns DbSpecDescription when it has text and DbName otherwise; null and empty both
            // count as missing.
            get
            {
                if (!string.IsNullOrEmpty(DbSpecDescription))
                    return DbSpecDescription;

                return DbName;
            }
        }

        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbDocument, Name = "DbDocument", Category = PlatformLocalizationDictionary.Category_Catalog)]
        [EvosPropertyAttribute(typeof(EvosProductNormativeDocumentPropertySetter), false)]
        public string DbDocument { get; set; } = string.Empty;

        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Article, Name = "Code", Category = PlatformLocalizationDictionary.Category_Catalog)]
        [EvosPropertyAttribute(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string DbCode { get; set; }

        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCodeProp, Category = PlatformLocalizationDictionary.Category_Catalog,
            Application = new[] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Name = "Manufacturer", Category = PlatformLocalizationDictionary.Category_Catalog)]
        [EvosPropertyAttribute(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; }


        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ItemUrl, Name = "Url", Category = PlatformLocalizationDictionary.Category_Catalog,
            Description = PlatformLocalizationDictionary.ManufactorUrlDescr, EditorType = typeof(UrlEditor))]
        [EvosPropertyAttribute(typeof(EvosManufacturerWebLinkPropertySetter), false)]
        public string Url { get; set; }

        //*************************************//
        //      Graphics block

        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Obj3dView, Category = PlatformLocalizationDictionary.Category_Catalog, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Db3dView and the Width, Height and Depth accessors are read-only views of DbGraphicRef
        /// and the Db dimension fields. They serve the implemented interfaces without keeping a
        /// second copy of the values.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        public double Width => DbWidth;
        public double Height => DbHeight;
        public double Depth => DbDepth;

        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Section_Images, Category = PlatformLocalizationDictionary.Category_Catalog, MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        /// <summary>
        /// Defaults to 220 for a new socket; DbNameFull prints this number as the voltage part of
        /// the name.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.RatedVoltage, Name = "DbVoltage", Category = PlatformLocalizationDictionary.Category_KeyParams)]
        [EvosPropertyAttribute(typeof(EvosAcEquipmentVoltagePropertySetter), false)]
        public double DbVoltage { get; set; } = 220;

        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.RatedCurrent, Name = "DbInom", Category = PlatformLocalizationDictionary.Category_KeyParams)]
        [EvosPropertyAttribute(typeof(EvosAcEquipmentRatedCurrentPropertySetter), false)]
        public double DbInom { get; set; }

        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.PhaseCount, DefaultValue = PhaseCountEnum.ONE, Category = PlatformLocalizationDictionary.Category_KeyParams, AllowFilter = true)]
        public PhaseCountEnum PhaseCount { get; set; } = PhaseCountEnum.C1;

        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Кол_воРозеточныхЧастей, Category = PlatformLocalizationDictionary.Category_KeyParams,
            DefaultValue = 1, AllowFilter = true)]
        [EvosPropertyAttribute(typeof(EvosSocketPartCountPropertySetter), false)]
        public int SocketPartCount
        {
            get => _socketPartCount;
            // A value of zero or less is ignored and the previous count is kept, so setting 0 on a
            // new socket leaves it at 1.
            set
            {
                if (value <= 0)
                    return;
                _socketPartCount = value;
            }
        }

        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеЗаземляющихКонтактов, Category = PlatformLocalizationDictionary.Category_KeyParams,
            DefaultValue = true, AllowFilter = true)]
        public bool HasEarth { get; set; } = true;

        /// <summary>
        /// The backing field starts at 1, matching the DefaultValue declared on SocketPartCount.
        /// </summary>
        private int _socketPartCount = 1;

        [EvosPropertyAttribute(typeof(EvosSocketPolesPropertySetter), false)]
        public string SocketPolesValue
        {
            // Computed on each read from PhaseCount and HasEarth through
            // PoleCountFromPhaseCountEnumHelper.Represent. It has no setter, so it changes only
            // when one of those two fields changes.
            get
            {
                return PoleCountFromPhaseCountEnumHelper.Represent(PhaseCount, true, HasEarth);
            }
        }
        //*************************************//
        //      Dimensions block
        [PropertyOrder(299)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.InstWallType, Category = PlatformLocalizationDictionary.Category_Dimension, DefaultValue = InstWallEnum.INST_OPEN, AllowFilter = true)]
        [EvosPropertyAttribute(typeof(EvosInstallationTypePropertySetter), false)]
        public InstWallEnum DbInstType { get; set; }

        [PropertyOrder(300)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbSafeDegreeIP, Category = PlatformLocalizationDictionary.Category_Dimension, HasResetMenuItem = true,AllowFilter = true)]
        [EvosPropertyAttribute(typeof(EvosSafeDegreeIpPropertySetter), false)]
        public SafeDegree DbSafeDegree { get; set; }

        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.DbSafeDegreeIK, Category = PlatformLocalizationDictionary.Category_Dimension,
            AllowFilter = true,DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
        [EvosPropertyAttribute(typeof(EvosSafeDegreeIkPropertySetter), false)]
        public string SafeDegreeIk { get; set; }
        //*************************************//
        //      Explosion block

        [PropertyOrder(302)]
        [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.IsExplosionSafe, Category = PlatformLocalizationDictionary.Category_Dimension,
            DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        [EvosPropertyAttribute(typeof(EvosIsExplodeSafeLevelPropertySetter), false)]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

        [PropertyOrder(303)]
        [DynamicPropertyFilter(typeof(WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.ExplosionLevel, Category = PlatformLocalizationDictionary.Category_Dimension, HasResetMenuItem = true)]
        [EvosPropertyAttribute(typeof(EvosExplodeSafeLevelPropertySetter), false)]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        [PropertyOrder(304)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbClimate, Category = PlatformLocalizationDictionary.Category_Dimension, HasResetMenuItem = true)]
        [EvosPropertyAttribute(typeof(EvosClimateMakingPropertySetter), false)]
        public ClimateTable DbClimate { get; set; }

        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.МаксимальноеСечениеПодключаемогоПроводника_Мм2, Category = PlatformLocalizationDictionary.Category_Dimension)]
        [EvosPropertyAttribute(typeof(EvosMaxCordSPropertySetter), false)]
        public double DbMaxThreadSection { get; set; } = 4;

        [PropertyOrder(306)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Weight, Name = "Mass", Category = PlatformLocalizationDictionary.Category_Dimension)]
        [EvosPropertyAttribute(typeof(EvosProductMassInKgPropertySetter), false)]
        public string Mass { get; set; }
        //*************************************//
        //      Dimensions block
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Category_Dimensions)]
        [EvosPropertyAttribute(typeof(EvosDimensionsHeightPropertySetter), false)]
        public double DbHeight { get; set; }

        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Category_Dimensions)]
        [EvosPropertyAttribute(typeof(EvosDimensionsWidthPropertySetter), false)]
        public double DbWidth { get; set; }

        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Length2, Category = PlatformLocalizationDictionary.Category_Dimensions)]
        [EvosPropertyAttribute(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
        public double DbDepth { get; set; }

        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode, Category = PlatformLocalizationDictionary.Category_Classificator)]
        public string DbClassificatorCode { get; set; } = string.Empty;


        //*************************************//
        // Evos block

        [EvosPropertyAttribute(typeof(EvosCategoryPropertySetter), false)]
        public override string Category => DbSeries;

        /// <summary>
        /// Yields null when DbImageRef is null, because the access is null-conditional; otherwise
        /// it yields the image of the assigned image set.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Raises PropertyGridImageChanged with this socket as the sender; when there are no
        /// subscribers, the null-conditional call does nothing.
        /// </summary>
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            PropertyGridImageChanged?.Invoke(this, e);
        }
    }


    /// <summary>
    /// The attribute registers this strategy as the default-graphic strategy for DbElSocket.
    /// </summary>
    [DbDefaultGraphicStrategy(typeof(DbElSocket))]
    public sealed class DbElSocketDefaultGraphicProvider : FullCompatibilityDefaultGraphicStrategy<DbElSocket>
    {
        /// <summary>
        /// Two sockets are compatible only when both are non-null and have the same SocketPartCount
        /// and DbInstType. Voltage, current, earth contacts and every other field are ignored, so a
        /// 2-part hidden 16 A socket matches a 2-part hidden 10 A one.
        /// </summary>
        protected override bool IsCompatible(DbElSocket srcObj, DbElSocket defObj)
        {
            if (srcObj is null || defObj is null)
                return false;
            return srcObj.SocketPartCount == defObj.SocketPartCount && srcObj.DbInstType == defObj.DbInstType;
        }
    }
}
