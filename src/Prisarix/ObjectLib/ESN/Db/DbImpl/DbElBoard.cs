/*
 * Describes an electrical board as a catalog database record. Identity, environment, installation,
 * dimension and mounting properties are exposed through attributes to data fields, the property
 * grid and the exporter property setters. Dynamic filters decide which properties are visible,
 * based on the installation type, structure type and board type. Width, Height and Depth are
 * worked out from either the ordinary or the flush dimension set, depending on DbInstType.
 * Category is always derived from UserCategory and DbSeries. The context menu adds an element
 * command that lets the user pick a record of one of three utility types and appends it as a
 * DbUtilityUnit child. Feeder kit items are inserted before the first child that is not a kit
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Graphic;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.Reflection;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Kit;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.Common.Extensions;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;
using Prisarix.Studio.Reflection;
using WireCommonPropertyVisible = Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible;
using WireCommonImages = Prisarix.ObjectLib.WireCommon.Db.Images;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary> Базовый класс для всех плат </summary>
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElBoard>))]
    [ItemSerializable]
    [DataType(Name = "ElBoard", Text = ElsLocalizationDictionary.Boards, Category = ElsLocalizationDictionary.Switchgears)]
    public sealed class DbElBoard : DbObjectKitFiderListProvider, IUrlProvider, IDbGraphicProvider,
                                    IObjectWithDimensions, IDbElBoard, BrineRiaExplosionSafeProvider
    {
        /// <summary>
        /// Backing field for UserCategory. It starts as null, while the name and series fields
        /// below start as empty strings, so code reading Category must cope with a null user
        /// category.
        /// </summary>
        private string _userCategory;
        private string _dbName = string.Empty;
        private string _dbSeries = string.Empty;

        /// <summary>
        /// Every instance is created with IsCategorized set, and its category comes from the
        /// derived Category property below.
        /// </summary>
        public DbElBoard()
        {
            IsCategorized = true;
        }

        #region Identity

        /// <summary>
        /// Display name of the board in the catalog.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.PlatformName, Category = PlatformLocalizationDictionary.IdentityProperties, Main = true)]
        [Property(Name = "Name", Text = PlatformLocalizationDictionary.PlatformName, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
        public override string DbName
        {
            get { return _dbName; }
            // The setter copies the name into Text as well, so the displayed text follows the
            // name. The getter reads only _dbName, so a later direct change to Text does not flow
            // back into DbName.
            set
            {
                _dbName = value;
                Text = value;
            }
        }

        /// <summary>
        /// The series is one of the two inputs of Category.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Name = "Series", Text = PlatformLocalizationDictionary.DbModel, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [Property(Name = "Series", Text = PlatformLocalizationDictionary.DbModel, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
        public string DbSeries
        {
            get { return _dbSeries; }
            // The value is stored through SetCategoryChangedValue rather than a plain assignment,
            // because a change of series changes the combined Category.
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        }

        /// <summary>
        /// A free user category, offered with a list of current field values. It has no Property
        /// attribute, so only the data field describes it.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbUserCategory, Category = PlatformLocalizationDictionary.IdentityProperties, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string UserCategory
        {
            get { return _userCategory; }
            // Stored the same way as DbSeries, because it is the other input of Category.
            set { SetCategoryChangedValue(ref _userCategory, value); }
        }

        /// <summary>
        /// A computed category that the category exporter setter reads.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
        public override string Category
        {
            // Built on every read from UserCategory and DbSeries by StringUtils.CombineCategory,
            // so it never holds its own value.
            get { return StringUtils.CombineCategory(UserCategory, DbSeries); }
            // The setter deliberately discards the value. To change the category, set UserCategory
            // or DbSeries; assigning Category directly has no effect.
            set { }
        }
        
        /// <summary>
        /// Free description. The 4096 character limit is declared only on the data field attribute,
        /// not on the property grid attribute.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Name = "Description", Text = PlatformLocalizationDictionary.DbDescription, Category = PlatformLocalizationDictionary.IdentityProperties, EditorType = typeof(Wpf.PropertyGrid.Editors.MultilineEditor), MaxLength = 4096)]
        [Property(Name = "Description", Text = PlatformLocalizationDictionary.DbDescription, Category = PlatformLocalizationDictionary.IdentityProperties, EditorType = typeof(Wpf.PropertyGrid.Editors.MultilineEditor))]
        public string DbDescription { get; set; } = string.Empty;

        /// <summary>
        /// Description used for the specification, exported by its own setter and kept separate
        /// from DbDescription.
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Name = "SpecDescription", Text = PlatformLocalizationDictionary.SpecDescription, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [Property(Name = "SpecDescription", Text = PlatformLocalizationDictionary.SpecDescription, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// Classification code. It is ordered at 500, outside the 100 to 110 identity block,
        /// because it belongs to the classification category.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode, Category = PlatformLocalizationDictionary.ClassificationProperties)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary>
        /// Normative document reference for the product.
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Name = "DbDocument", Text = PlatformLocalizationDictionary.Document, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [Property(Name = "DbDocument", Text = PlatformLocalizationDictionary.Document, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// Manufacturer part code. Unlike the description fields, it has no initializer and starts
        /// as null.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Name = "Code", Text = PlatformLocalizationDictionary.DbPart, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [Property(Name = "Code", Text = PlatformLocalizationDictionary.DbPart, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string DbCode { get; set; }

        /// <summary>
        /// The data field attribute restricts this code to the Electrica application and the
        /// EvviVel CAD platform. It has no property grid attribute.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.CodeEtm, Application = new[] { ApplicationTypeEnum.Electrica }, Category = PlatformLocalizationDictionary.IdentityProperties, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        /// <summary>
        /// Manufacturer name. It starts as null.
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Name = "Manufacturer", Text = PlatformLocalizationDictionary.DbManufacturer, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [Property(Name = "Manufacturer", Text = PlatformLocalizationDictionary.DbManufacturer, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Web link, edited with a URL editor.
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Name = "Url", Text = PlatformLocalizationDictionary.Url, Description = PlatformLocalizationDictionary.UrlPrompt, Category = PlatformLocalizationDictionary.IdentityProperties, EditorType = typeof(Controls.UI.PropertyPage.Editors.UrlEditor))]
        [Property(Text = PlatformLocalizationDictionary.Url, Category = PlatformLocalizationDictionary.IdentityProperties)]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
        public string Url { get; set; }

        /// <summary>
        /// Reference to the 3D graphic record. Db3dView returns this same object.
        /// </summary>
        [PropertyOrder(110)]
        [Prisarix.Data.DataFieldParent(Text = PlatformLocalizationDictionary.Dbm3DRef, Category = PlatformLocalizationDictionary.IdentityProperties, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary> Picture </summary>
        [DataOldImageFieldName("DbImage")]
		[PropertyOrder(120)]
		[DataFieldParent(Text = PlatformLocalizationDictionary.DbImage, MainImage = true, 
            Category = PlatformLocalizationDictionary.IdentityProperties, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        #endregion

        #region EnvironmentProperties

        /// <summary>
        /// Shown only through the StructureTypeNotGanged filter. UNIVERSAL is declared only as the
        /// attribute default; the auto-property itself has no initializer, unlike StructureType.
        /// </summary>
        [DataFieldPrimitive(Name = "BoardType", Text = ElsLocalizationDictionary.IncompleteBoardType, Category = PlatformLocalizationDictionary.EnvironmentProperties, DefaultValue = BoardType.UNIVERSAL)]
        [PropertyOrder(203)]
        [Property(Name = "BoardType", Text = ElsLocalizationDictionary.IncompleteBoardType, Category = PlatformLocalizationDictionary.EnvironmentProperties)]
        [DynamicPropertyFilter(typeof(StructureTypeNotGanged))]
        public BoardType BoardType { get; set; }


        /// <summary>
        /// Structure type, with NOT_GANGED set both in the attribute and in the initializer. It
        /// drives the filters on BoardType, the electrical ratings and the mounting dimension
        /// properties.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Name = "StructureType", Text = ElsLocalizationDictionary.ComplementEquipment, Category = PlatformLocalizationDictionary.EnvironmentProperties, DefaultValue = BoardStructureType.NOT_GANGED)]
        [Property(Name = "StructureType", Text = ElsLocalizationDictionary.ComplementEquipment, Category = PlatformLocalizationDictionary.EnvironmentProperties)]
        public BoardStructureType StructureType { get; set; } = BoardStructureType.NOT_GANGED;
        

        /// <summary>
        /// Rated voltage, defaulting to 220 both in the attribute and in the initializer. Like
        /// DbInom and ShockIkz, it is shown through the StructureTypeGanged filter.
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(Name = "DbVoltage", Text = WireCommonLocalizationDictionary.Voltage_V, Category = PlatformLocalizationDictionary.EnvironmentProperties, DefaultValue = 220)]
        [Property(Name = "DbVoltage", Text = WireCommonLocalizationDictionary.Voltage_V, Category = PlatformLocalizationDictionary.EnvironmentProperties)]
        [DynamicPropertyFilter(typeof(StructureTypeGanged))]
        public double DbVoltage { get; set; } = 220;

        /// <summary>
        /// Rated current. It has no default and starts at 0.
        /// </summary>
        [PropertyOrder(205)]
        [DataFieldPrimitive(Name = "DbInom", Text = WireCommonLocalizationDictionary.Inom_A, Category = PlatformLocalizationDictionary.EnvironmentProperties)]
        [Property(Name = "DbInom", Text = WireCommonLocalizationDictionary.Inom_A, Category = PlatformLocalizationDictionary.EnvironmentProperties)]
        [DynamicPropertyFilter(typeof(StructureTypeGanged))]
        public double DbInom { get; set; }

        
        /// <summary>
        /// Maximum short-circuit current, with the unit given by its label.
        /// </summary>
        [PropertyOrder(206)]
        [DataFieldPrimitive(Name = "ShockIkz", Text = ElsLocalizationDictionary.MaxShortCircuitCurrent_kA, Category = PlatformLocalizationDictionary.EnvironmentProperties)]
        [Property(Name = "ShockIkz", Text = ElsLocalizationDictionary.MaxShortCircuitCurrent_kA, Category = PlatformLocalizationDictionary.EnvironmentProperties)]
        [DynamicPropertyFilter(typeof(StructureTypeGanged))]
        public double ShockIkz { get; set; }

        /// <summary>
        /// Installation method, defaulting to floor. It selects which dimension set is visible, and
        /// it chooses the branch taken by Width, Height and Depth.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.SetupMethod, Category = PlatformLocalizationDictionary.InstallationProperties, DefaultValue = InstBoxEnum.INST_FLOOR)]
        [Property(Text = WireCommonLocalizationDictionary.SetupMethod, Category = PlatformLocalizationDictionary.InstallationProperties)]
        public InstBoxEnum DbInstType { get; set; } = InstBoxEnum.INST_FLOOR;

        /// <summary>
        /// Cable entry direction, defaulting to LEAD_DOWN.
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.CableEntry, Category = PlatformLocalizationDictionary.InstallationProperties, DefaultValue = ElCableLeadEnum.LEAD_DOWN)]
        [Property(Text = ElsLocalizationDictionary.CableEntry, Category = PlatformLocalizationDictionary.InstallationProperties)]
        public ElCableLeadEnum CableLeadIn { get; set; } = ElCableLeadEnum.LEAD_DOWN;

        /// <summary>
        /// Climate version reference. It can be reset from the menu.
        /// </summary>
        [PropertyOrder(304)]
        [Property(Text = WireCommonLocalizationDictionary.ClimateVersion, Category = PlatformLocalizationDictionary.InstallationProperties, HasResetMenuItem = true)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.ClimateVersion, Category = PlatformLocalizationDictionary.InstallationProperties, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosClimateMakingPropertySetter), false)]
        public ClimateTable DbClimate { get; set; }

        /// <summary>
        /// IP protection degree reference. It can be reset from the menu.
        /// </summary>
        [PropertyOrder(302)]
        [Property(Text = WireCommonLocalizationDictionary.SafeDegreeIp, Category = PlatformLocalizationDictionary.InstallationProperties, HasResetMenuItem = true)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.SafeDegreeIp, Category = PlatformLocalizationDictionary.InstallationProperties, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter), false)]
        public SafeDegree DbSafeDegree { get; set; }

        /// <summary>
        /// IK degree, stored as a string and picked from a value list. "-" is only the attribute
        /// default; the auto-property itself starts as null.
        /// </summary>
        [PropertyOrder(303)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.SafeDegreeIk, AllowFilter = true, TypeConverter = typeof(SafeDegreeIkTypeValueListConverter), DefaultValue = "-", Category = PlatformLocalizationDictionary.InstallationProperties)]
        [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter), false)]
        public string SafeDegreeIk { get; set; }

        /// <summary>
        /// Explosion-safety flag. Its attribute default is EXPL_SAFE_NO.
        /// </summary>
        [PropertyOrder(305)]
        [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.IsExplosAndGasSafeEquipment, Category = PlatformLocalizationDictionary.InstallationProperties, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        [Property(Text = WireCommonLocalizationDictionary.IsExplosAndGasSafeEquipment, Category = PlatformLocalizationDictionary.InstallationProperties)]
        [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter), false)]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

        /// <summary>
        /// Explosion-safety level. It is shown only through the shared IsExplosionSafe visibility
        /// filter.
        /// </summary>
        [PropertyOrder(306)]
        [Property(Text = WireCommonLocalizationDictionary.ExplSafeLevel, Category = PlatformLocalizationDictionary.InstallationProperties, HasResetMenuItem = true)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.ExplSafeLevel, Category = PlatformLocalizationDictionary.InstallationProperties, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter), false)]
        [DynamicPropertyFilter(typeof(WireCommonPropertyVisible.IsExplosionSafe))]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        /// <summary>
        /// Mass, kept as a string, so nothing in this class checks that it is a number.
        /// </summary>
        [PropertyOrder(307)]
        [DataFieldPrimitive(Name = "Mass", Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.InstallationProperties)]
        [Property(Name = "Mass", Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.InstallationProperties)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
        public string Mass { get; set; }

        #endregion
        
        #region DimensionsProperties
        
        /// <summary>
        /// Height for the non-flush case. Together with DbWidth and DbDepth, it is shown through
        /// the DbInstTypeFloorOrMounted filter and returned by Height when DbInstType is not
        /// INST_FLUSH.
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height_mm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [Property(Text = PlatformLocalizationDictionary.Height_mm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [DynamicPropertyFilter(typeof(DbInstTypeFloorOrMounted))]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]
        public double DbHeight { get; set; }
        /// <summary>
        /// Width for the non-flush case, returned by Width.
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width_mm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [Property(Text = PlatformLocalizationDictionary.Width_mm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]
        [DynamicPropertyFilter(typeof(DbInstTypeFloorOrMounted))]
        public double DbWidth { get; set; }
        /// <summary>
        /// Depth for the non-flush case, returned by Depth.
        /// </summary>
        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Length_mm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [Property(Text = PlatformLocalizationDictionary.Length_mm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
        [DynamicPropertyFilter(typeof(DbInstTypeFloorOrMounted))]
        public double DbDepth { get; set; }

        /// <summary>
        /// Flush dimensions use the same order numbers, 400 to 402, as DbHeight, DbWidth and
        /// DbDepth. The two sets are told apart by the different installation type filters.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.FlushedHeightInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [Property(Text = ElsLocalizationDictionary.FlushedHeightInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [DynamicPropertyFilter(typeof(DbInstTypeFlush))]
        [PropertyOrder(400)]
        public double DbFlushedHeight { get; set; }

        /// <summary>
        /// Combined with DbOutWidth by Math.Max in Width.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.FlushedWidthInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [Property(Text = ElsLocalizationDictionary.FlushedWidthInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [DynamicPropertyFilter(typeof(DbInstTypeFlush))]
        [PropertyOrder(401)]
        public double DbFlushedWidth { get; set; }

        /// <summary>
        /// Added to DbOutDepth in Depth.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.FlushedDepthInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [Property(Text = ElsLocalizationDictionary.FlushedDepthInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [DynamicPropertyFilter(typeof(DbInstTypeFlush))]
        [PropertyOrder(402)]
        public double DbFlushedDepth { get; set; }

        /// <summary>
        /// The out dimensions are shown with the flush set. Height and Width take the larger of the
        /// flushed and out values, while Depth adds the two depths.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.OutHeightInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [Property(Text = ElsLocalizationDictionary.OutHeightInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [DynamicPropertyFilter(typeof(DbInstTypeFlush))]
        [PropertyOrder(403)]

        public double DbOutHeight { get; set; }

        /// <summary>
        /// Compared against DbFlushedWidth in Width.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.OutWidthInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [Property(Text = ElsLocalizationDictionary.OutWidthInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [DynamicPropertyFilter(typeof(DbInstTypeFlush))]
        [PropertyOrder(404)]
        public double DbOutWidth { get; set; }

        /// <summary>
        /// Added to DbFlushedDepth in Depth.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.OutDepthInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [Property(Text = ElsLocalizationDictionary.OutDepthInMm, Category = PlatformLocalizationDictionary.DimensionsProperties)]
        [DynamicPropertyFilter(typeof(DbInstTypeFlush))]
        [PropertyOrder(405)]
        public double DbOutDepth { get; set; }

        /// <summary>
        /// Row count for a modular board. It has only a data field attribute, with no property grid
        /// entry.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.RowCount, Category = ElsLocalizationDictionary.MountDimensions)]
        [DynamicPropertyFilter(typeof(BoardTypeModularAndStructureTypeNotGanged))]
        [PropertyOrder(505)]
        public int RowCount { get; set; }

        /// <summary>
        /// Number of modules per row, with the unit size given by the label. It is shown under the
        /// same filter as RowCount.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ModuleCountInRow18Mm, Category = ElsLocalizationDictionary.MountDimensions)]
        [DynamicPropertyFilter(typeof(BoardTypeModularAndStructureTypeNotGanged))]
        [PropertyOrder(506)]
        public int ModuleCountInRow { get; set; }
        /// <summary>
        /// Mounting indents for a universal board. They default to 50 left and right and 200 top
        /// and bottom, in both the attributes and the initializers.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.LeftMinIndentInMm, Category = ElsLocalizationDictionary.MountDimensions, DefaultValue = 50)]
        [Property(Text = ElsLocalizationDictionary.LeftMinIndentInMm, Category = ElsLocalizationDictionary.MountDimensions)]
        [DynamicPropertyFilter(typeof(BoardTypeUniversalAndStructureTypeNotGanged))]
        [PropertyOrder(501)]
        public double LeftMinIndent { get; set; } = 50;

        /// <summary>
        /// Right indent, defaulting to 50.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.RightMinIndentInMm, Category = ElsLocalizationDictionary.MountDimensions, DefaultValue = 50)]
        [Property(Text = ElsLocalizationDictionary.RightMinIndentInMm, Category = ElsLocalizationDictionary.MountDimensions)]
        [DynamicPropertyFilter(typeof(BoardTypeUniversalAndStructureTypeNotGanged))]
        [PropertyOrder(502)]
        public double RightMinIndent { get; set; } = 50;

        /// <summary>
        /// Top indent, defaulting to 200.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.TopMinIndentInMm, Category = ElsLocalizationDictionary.MountDimensions, DefaultValue = 200)]
        [Property(Text = ElsLocalizationDictionary.TopMinIndentInMm, Category = ElsLocalizationDictionary.MountDimensions)]
        [DynamicPropertyFilter(typeof(BoardTypeUniversalAndStructureTypeNotGanged))]
        [PropertyOrder(503)]
        public double TopMinIndent { get; set; } = 200;

        /// <summary>
        /// Bottom indent, defaulting to 200.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.BottomMinIndentInMm, Category = ElsLocalizationDictionary.MountDimensions, DefaultValue = 200)]
        [Property(Text = ElsLocalizationDictionary.BottomMinIndentInMm, Category = ElsLocalizationDictionary.MountDimensions)]
        [DynamicPropertyFilter(typeof(BoardTypeUniversalAndStructureTypeNotGanged))]
        [PropertyOrder(504)]
        public double BottomMinIndent { get; set; } = 200;

        #endregion

        #region DbGraphic 
        /// <summary>
        /// Exposes DbGraphicRef through IDbGraphicProvider. It is null when no graphic is set.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        /// <summary>
        /// Stores the object in the static EmptyObjRef, so it is shared by all DbElBoard instances
        /// and the last call wins.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Static storage written only by SetEmptyObject.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        #endregion
        #region ObjectWithDimensions
        /// <summary>
        /// Overall width.
        /// </summary>
        public double Width
        {
            get
            {
                // For flush installation, returns the larger of the flushed and out widths. For
                // example, flushed 300 and out 320 give 320. Any other installation type returns
                // DbWidth.
                if (DbInstType==InstBoxEnum.INST_FLUSH)
                    return Math.Max(DbFlushedWidth, DbOutWidth);
                return DbWidth;
            }
        }

        /// <summary>
        /// Overall height. It follows the same rule as Width, using DbFlushedHeight, DbOutHeight
        /// and DbHeight.
        /// </summary>
        public double Height
        {
            get
            {
                if(DbInstType == InstBoxEnum.INST_FLUSH)
                    return Math.Max(DbFlushedHeight, DbOutHeight);
                return DbHeight;
            }
        }

        /// <summary>
        /// Overall depth.
        /// </summary>
        public double Depth
        {
            get
            {
                // For flush installation, the two depths are summed rather than compared. For
                // example, flushed 120 and out 30 give 150. Any other type returns DbDepth.
                if(DbInstType == InstBoxEnum.INST_FLUSH)
                    return DbFlushedDepth + DbOutDepth;
                return DbDepth;
            }
        }
       
        #endregion

        /// <summary>
        /// The base menu items come first, then the add element command. isReadOnly is passed only
        /// to the base call, so the add command is appended in every case.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> menuItems = new List<ContextMenuCommandItem>();
            menuItems.AddRange(base.GetMenuItems(isReadOnly));
            ContextMenuCommandItem add = new ContextMenuCommandItem("_addParts", WireCommonLocalizationDictionary.AddElement, WireCommonImages.AppendFillingElement, AddPartsClick);
            menuItems.Add(add);
            return menuItems;
        }

        /// <summary>
        /// Creates a feeder kit item and inserts it as a child.
        /// </summary>
        protected override DbElFiderKitItem AddNewFiderKitItem()
        {
            var newElFiderKitItem = new DbElFiderKitItem();
            // When the list is empty or holds only kit items, pos stays at Children.Count and the
            // item is appended.
            int pos = Children.Count;
            // Finds the first child that is not a DbElFiderKitItem and inserts there. For example,
            // with children [kit, kit, utility], pos is 2; with [utility, kit], pos is 0.
            for (int i = 0; i < Children.Count; i++)
            {
                if(Children[i] is DbElFiderKitItem) continue;
                pos = i;
                break;
            }
            Children.Insert(pos, newElFiderKitItem);
            return newElFiderKitItem;
        }



        /// <summary>
        /// Handler for the add element command.
        /// </summary>
        private void AddPartsClick(MenuItemClickEventArgs eventArgs)
        {
            var utilityObjectTypes = GetUtilityTypes();
            // Returns with no change when there are no types to choose from.
            if (utilityObjectTypes.Count == 0) return;
            var selectedDataObj = SelectDbObjectFromTables(utilityObjectTypes, UserSelectPredicate) as IDbObject;
            // Also returns when the user cancels, DataSource is null, or the chosen object is not
            // an IDbObject.
            if (selectedDataObj == null) return;
            // The typed source is looked up by the runtime type of the selected record. Its Name
            // becomes UtilityTypeId, which, together with DbId, identifies the record.
            IDataTypedSource tableSource = DataSource.DataTypedSources[selectedDataObj.GetType()];
            DbUtilityUnit utilityUnit = new DbUtilityUnit();
            // The unit is added to Children before its fields are filled in. The structure change
            // is reported only after all three values are set.
            Children.Add(utilityUnit);
            utilityUnit.UtilityTypeId = tableSource.Name;
            utilityUnit.DbId = selectedDataObj.DbId;
            // Keeps the selected instance as well as its identifiers.
            utilityUnit.UtilityObject = selectedDataObj;
            // Notifies the kit of the new child, and is skipped when the board has no Kit.
            Kit?.OnStructureChanged();
        }

        /// <summary>
        /// Opens the user selection over the given tables and returns the chosen object. It returns
        /// null when DataSource is null or nothing is selected.
        /// </summary>
        private object SelectDbObjectFromTables(List<Type> types, UserSelectPredicate predicate)
        {
            var utilIDataObj = DataSource?.UserSelect(types.ToArray(), predicate, -1);
            return utilIDataObj?.Object;
        }

        /// <summary>
        /// Accepts every object, so all records of the listed types are offered.
        /// </summary>
        private bool UserSelectPredicate(object obj)
        {
            return true;
        }

        /// <summary>
        /// Returns a new list on each call, holding the three utility types the add element command
        /// can choose from.
        /// </summary>
        private List<Type> GetUtilityTypes()
        {
            return new List<Type> {typeof (DbCaeMaterialUtilitySet), typeof (DbCaeMaterialUtility), typeof (DbElBoardUtility)};
        }

        /// <summary>
        /// Returns a new one-item list on each access, holding the standard board image.
        /// </summary>
        public override IEnumerable<Enum> Images
        {
            get { return new List<Enum> {ElectricaImages.StandartBoard}; }
        }
    }

}
