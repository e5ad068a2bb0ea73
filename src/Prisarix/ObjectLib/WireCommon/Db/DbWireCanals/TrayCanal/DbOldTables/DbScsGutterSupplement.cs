/*
 * Defines a hidden legacy catalog row that holds either a tray cover or a tray partition, chosen
 * by CanalSupplement and, for covers, by CoverType. Those two values decide which geometry
 * properties the property grid offers through the DynamicPropertyFilter types, which measure unit
 * the row reports and which category path it sits under. ConvertToNewUnit maps one row to a
 * DbScsGutterCover for a straight cover, a DbScsGcCoverUnit for any other cover shape, or a
 * DbScsGutterPartition. It copies shared record data with SetDbDataFrom before the type-specific
 * fields. DbGcCoverAndPartitionConverter calls it for each row of this type and saves the result
 * into the newer table that matches its type.
 */
using System;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Kit.Reflection;
using Prisarix.Data.Localization;
using Prisarix.Graphic.Db;


using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyBuilder;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Data.DbObjects;
using Prisarix.Data.SpecExtraEquipmentEditor;


namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables {
    /// <summary>
    /// Legacy combined row type for tray covers and partitions. It stays hidden, and the converter
    /// named on it splits its rows into the newer cover and partition tables.
    /// </summary>
    [DbConverter(typeof(DbGcCoverAndPartitionConverter))]
    [DataType(Name = "ScsGutterSupplement", //Для запросов сохранил прежнее имя таблицы
                   Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Лотки,
                   Text = WireCommonLocalizationDictionary.Лотки_крышки_Перегородки_, Visible = false)]
    public sealed class DbScsGutterSupplement :
        DbAcadDbData,
        INotSpecExtraEquipment,
        IDbScsGutterSupplement,
        ICanalSupplementProvider,
        ICoverTypeProvider {
        /// <summary>
        /// Both fields go through SetCategoryChangedValue, because Category, MeasureUnit and the
        /// visible properties depend on them.
        /// </summary>
        private ScsCanalSupplementEnum _canalSupplement;
        private ScsGcCoverType _coverType;

        #region Overrides

        /// <summary>
        /// The object is stored in a static property, so one value is shared by all rows of this
        /// type, and each later call replaces what an earlier one set.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject) {
            EmptyObjRef = emptyObject;
        }

        #endregion

        public static IDbObject EmptyObjRef { get; private set; }

        #region Overrides of DbAcadDbData

        /// <summary>
        /// The row's text is its DbName, not its category path or measure unit.
        /// </summary>
        public override string ToString() {
            return DbName;
        }

        #endregion

        /// <summary>
        /// Starts at 1, so a row reads one per box before any value is assigned. The setter below
        /// keeps the field positive after that.
        /// </summary>
        private double _countPerBox = 1;

        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воВУпаковке_М,
                       Category = PlatformLocalizationDictionary.Характеристики,
                       DefaultValue = 1d)]
        [DynamicPropertyText(typeof(GcConfigCountPerBoxText))]
        public double CountPerBox {
            // Non-positive values read and store as 1, the same rule the newer tables keep for the
            // value copied in ConvertToNewUnit.
            get { return _countPerBox <= 0 ? 1 : _countPerBox; }
            set { _countPerBox = value > 0 ? value : 1; }
        }


        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента,
                       Category = PlatformLocalizationDictionary.Общие,
                       DefaultValue = ScsCanalSupplementEnum.COVER)]
        public ScsCanalSupplementEnum CanalSupplement {
            get => _canalSupplement;
            set => SetCategoryChangedValue(ref _canalSupplement, value);
        }

        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsCanalSupplementCover))]
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипКрышки,
                       Category = PlatformLocalizationDictionary.Общие,
                       DefaultValue = ScsGcCoverType.STRIGHT)]
        public ScsGcCoverType CoverType {
            get => _coverType;
            set => SetCategoryChangedValue(ref _coverType, value);
        }

        /// <summary>
        /// Mass is a string that defaults to empty. It is copied unchanged into whichever of the
        /// three newer types ConvertToNewUnit builds.
        /// </summary>
        [PropertyOrder(300)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbScsGutterSupplementStrightSegment))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Масса_Кг_м,
            Category = PlatformLocalizationDictionary.LinkedToDb)]
        public override string Mass { get; set; } = string.Empty;

        /// <summary>
        /// PartitionHeight is copied only into DbScsGutterPartition, so a cover row loses any value
        /// stored here when it is converted.
        /// </summary>
        [PropertyOrder(401)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsCanalSupplementPartition))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВысотаПерегородки_Мм,
                       Category = PlatformLocalizationDictionary.Геометрия)]
        public double PartitionHeight { get; set; }

        /// <summary>
        /// CoverWidth is copied into both cover targets, straight and shaped. A partition does not
        /// keep it.
        /// </summary>
        [PropertyOrder(401)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbScsGutterSupplementCoverAndHasWidth))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаКрышки_Мм,
                       Category = PlatformLocalizationDictionary.Геометрия)]
        public double CoverWidth { get; set; }


        /// <summary>
        /// Starts at 1 like the box count, but the setter below stores whatever it is given.
        /// </summary>
        private double _coverLength = 1;

        [PropertyOrder(402)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbScsGutterSupplementCoverAndStright))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаКрышки_М,
                       Category = PlatformLocalizationDictionary.Геометрия)]
        public double CoverLength {
            // The getter maps a non-positive stored length to 1 m, and the converter copies this
            // mapped value.
            get { return _coverLength <= 0 ? 1 : _coverLength; }
            // The setter keeps zero or negative values as given, so the field can differ from what
            // the getter reports. For example, setting -2 stores -2 but reads 1.
            set { _coverLength = value; }
        }


        /// <summary>
        /// Same rule as the cover length: it starts at 1, the setter stores any value and only the
        /// getter maps non-positive values.
        /// </summary>
        private double _partitionLength = 1;

        [PropertyOrder(402)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsCanalSupplementPartition))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаПерегородки_М,
                       Category = PlatformLocalizationDictionary.Геометрия, DefaultValue = 1d)]
        public double PartitionLength {
            // Setting 0 stores 0 but reads 1, so ConvertToNewUnit copies 1 m into the partition it
            // builds.
            get { return _partitionLength <= 0 ? 1 : _partitionLength; }
            set { _partitionLength = value; }
        }


        /// <summary>
        /// CoverWidth1 and CoverWidth2 are copied only into DbScsGcCoverUnit. A straight cover or a
        /// partition drops both values.
        /// </summary>
        [PropertyOrder(403)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbScsGutterSupplementComplexCover))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаОсновнойВетки_Мм,
                       Category = PlatformLocalizationDictionary.Геометрия)]
        public double CoverWidth1 { get; set; }

        [PropertyOrder(404)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbScsGutterSupplementComplexCover))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаОтходящейВетки_Мм,
                       Category = PlatformLocalizationDictionary.Геометрия)]
        public double CoverWidth2 { get; set; }

        #region Implementation of ISpecExtraEquip

        [SpecField(Text = PlatformLocalizationDictionary.EDIZM)]
        public string MeasureUnit {
            get {
                // Straight covers and partitions are counted in metres; every other cover shape is
                // counted in pieces.
                if (CanalSupplement == ScsCanalSupplementEnum.COVER && CoverType == ScsGcCoverType.STRIGHT)
                    return DataBaseLocalizationDictionary.М.GetLocalizedString();
                // For example, a partition reads metres and a BEND cover reads pieces. A straight
                // cover has already returned metres above, so this line only chooses between
                // partitions and non-straight covers.
                return CanalSupplement == ScsCanalSupplementEnum.PARTITION
                    ? DataBaseLocalizationDictionary.М.GetLocalizedString()
                    : DataBaseLocalizationDictionary.ШТ.GetLocalizedString();
            }
        }
        #endregion

        /// <summary>
        /// Builds a backslash-separated path such as "covers\straight sections\&lt;base
        /// category&gt;" from the element type and cover type.
        /// </summary>
        public override string Category {
            get {
                switch (CanalSupplement) {
                    case ScsCanalSupplementEnum.COVER:
                        // v holds the localized covers folder with a trailing backslash. Each
                        // cover case below appends a localized subfolder for its shape, then the
                        // base category.
                        string v = WireCommonLocalizationDictionary.Крышки.GetLocalizedString() + "\\";
                        switch (CoverType) {
                            case ScsGcCoverType.STRIGHT:
                                return v + WireCommonLocalizationDictionary.ПрямыеСекции.GetLocalizedString() + "\\" + base.Category;
                            case ScsGcCoverType.BEND:
                                return v + WireCommonLocalizationDictionary.УглыГоризонтальные.GetLocalizedString() + "\\" + base.Category;
                            case ScsGcCoverType.VERTICAL_BEND_INNER:
                                return v + WireCommonLocalizationDictionary.УглыВертикальныеВнутренние.GetLocalizedString() + "\\" + base.Category;
                            case ScsGcCoverType.VERTICAL_BEND_OUTER:
                                return v + WireCommonLocalizationDictionary.УглыВертикальныеВнешние.GetLocalizedString() + "\\" + base.Category;
                            case ScsGcCoverType.TRIPLE:
                                return v + WireCommonLocalizationDictionary.ОтветвителиТ_образные.GetLocalizedString() + "\\" + base.Category;
                            case ScsGcCoverType.CROSS:
                                return v + WireCommonLocalizationDictionary.ОтветвителиХ_образные.GetLocalizedString() + "\\" + base.Category;
                            case ScsGcCoverType.HORIZONTAL_PASSAGE:
                                return v + WireCommonLocalizationDictionary.ПереходыГоризонтальные.GetLocalizedString() + "\\" + base.Category;
                            default:
                                // A cover type with no branch here makes reading Category throw,
                                // so a new ScsGcCoverType value needs a case added.
                                throw new ArgumentOutOfRangeException();
                        }
                    case ScsCanalSupplementEnum.PARTITION:
                        // Partitions get one prefix level and no subfolder, so CoverType has no
                        // effect on a partition's category.
                        return WireCommonLocalizationDictionary.Перегородки.GetLocalizedString() + "\\" + base.Category;
                    default:
                        // Any CanalSupplement value other than cover or partition falls back to
                        // the base category without a prefix.
                        return base.Category;
                }
            }
        }


        /// <summary>
        /// Returns a straight cover, a shaped cover unit, a partition, or null for any other
        /// CanalSupplement. Only the fields that the target type keeps are copied.
        /// </summary>
        internal object ConvertToNewUnit() {
            // The target type follows the same split as MeasureUnit. Straight covers and
            // partitions, which count in metres, go to the straight and partition tables, and
            // every other cover shape goes to the shaped cover unit.
            switch (CanalSupplement) {
                case ScsCanalSupplementEnum.COVER: {
                    if (CoverType == ScsGcCoverType.STRIGHT) {
                        var segment = new DbScsGutterCover();
                        // Shared record data is copied first, and the type-specific values set
                        // after it overwrite whatever it copied.
                        segment.SetDbDataFrom(this);
                        // CountPerBox here already reads at least 1, so the new record gets a
                        // positive count even when the legacy field held zero or less.
                        segment.CountPerBox = CountPerBox;
                        segment.CoverWidth = CoverWidth;
                        // CoverLength is copied through its getter, so a non-positive stored
                        // length arrives as 1 m. Only the straight target receives a length.
                        segment.CoverLength = CoverLength;
                        segment.Mass = Mass;
                        return segment;
                    }

                    // Any CoverType other than STRIGHT takes this path. The type is copied across,
                    // because the shaped table holds several shapes, while a straight cover's
                    // shape is implied by its target table.
                    var coverUnit = new DbScsGcCoverUnit();
                    coverUnit.SetDbDataFrom(this);
                    coverUnit.CountPerBox = CountPerBox;
                    coverUnit.CoverType = CoverType;
                    coverUnit.CoverWidth = CoverWidth;
                    coverUnit.CoverWidth1 = CoverWidth1;
                    coverUnit.CoverWidth2 = CoverWidth2;
                    coverUnit.Mass = Mass;
                    return coverUnit;
                }
                case ScsCanalSupplementEnum.PARTITION: {
                    // Only box count, partition height, partition length and mass are copied after
                    // the shared data, so any cover type or cover widths stored on the row are
                    // dropped.
                    var coverUnit = new DbScsGutterPartition();
                    coverUnit.SetDbDataFrom(this);
                    coverUnit.CountPerBox = CountPerBox;
                    coverUnit.PartitionHeight = PartitionHeight;
                    coverUnit.PartitionLength = PartitionLength;
                    coverUnit.Mass = Mass;
                    return coverUnit;
                }
                default:
                    // CanalSupplement values other than COVER and PARTITION produce no new record,
                    // so the converter saves nothing for such a row.
                    return null;
            }
        }
    }
}
