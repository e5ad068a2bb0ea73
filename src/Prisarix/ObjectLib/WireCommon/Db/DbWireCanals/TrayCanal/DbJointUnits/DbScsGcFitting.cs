/*
 * Defines the catalog record for cable-tray connection fittings: bends, tees, crosses, joints, end
 * caps, clamps, passages and a free-form OTHER kind. It also defines a converter that moves OTHER
 * records into the accessory source. Each dimension and angle field has its own
 * DynamicPropertyFilter class, which decides when the field is shown for the current fitting.
 * Category reads FittingType and DbOtherName to build a backslash-separated group path in front of
 * the base category. DbGcAccessoryConverter, registered on the class by attribute, copies every
 * OTHER fitting into a new DbScsGcAccessoryUnit in the accessory typed source and then removes the
 * originals from the fitting source.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.Data;
using Prisarix.Geometry;
using Prisarix.Graphic.Db;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System;
using Prisarix.Studio;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal;
using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits
{
    /// <summary>
    /// DbConverter ties this type to DbGcAccessoryConverter, so records of this type can be turned
    /// into accessory units when that converter is run.
    /// </summary>
    [DbConverter(typeof(DbGcAccessoryConverter))]
    [DataType(
        Name = "ScsGcFitting",
        Text = Localization.WireCommonLocalizationDictionary.Лотки,
        Category = Localization.WireCommonLocalizationDictionary.КабеленесущиеСистемы_Лотки_СекцииСоединительные)]
    public sealed class DbScsGcFitting : DbAcadDbData, IDbScsGcFitting
    {
        /// <summary>
        /// The reference is stored in a static property, so it is shared by every instance, and
        /// each call replaces the value set by the previous one.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        [PropertyOrder(107)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.Кол_воВУпаковке_Шт,
            Category = PlatformLocalizationDictionary.Паспорт,
            DefaultValue = 1d)]
        public double CountPerBox 
        { 
            // The getter and setter both map non-positive values to 1. For example, setting 0, -3
            // or NaN stores 1 (NaN > 0 is false), and a stored value of 2.5 is returned unchanged.
            get { return _countPerBox <= 0.0 ? 1 : _countPerBox; }
            set { _countPerBox = value > 0 ? value : 1; }
        }
        private double _countPerBox = 1;

        [PropertyOrder(201)]
        [DataFieldPrimitive(
            Text = Localization.WireCommonLocalizationDictionary.ТипСоединительнойСекции,
            Category = PlatformLocalizationDictionary.Основные,
            DefaultValue = ScsGutterFittingTypeEnum.BEND)]
        public ScsGutterFittingTypeEnum FittingType
        {
            get
            {
                return this._fittingType;
            }
            // Category reads FittingType and DbOtherName, and these two properties are the only
            // ones set through SetCategoryChangedValue instead of being auto-properties.
            set { base.SetCategoryChangedValue(ref _fittingType, value); }
        }
        /// <summary>
        /// The initial value matches the DefaultValue of BEND declared in the attribute above.
        /// </summary>
        private ScsGutterFittingTypeEnum _fittingType = ScsGutterFittingTypeEnum.BEND;

        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = Localization.WireCommonLocalizationDictionary.ТипАксессуара,
        Category = PlatformLocalizationDictionary.Основные)]
        [DynamicPropertyFilter(typeof(DbScsGcFittingIsDbOtherNameVisible))]
        public string DbOtherName 
        {
            get
            {
                return _dbOtherName;
            }
            set
            {
                base.SetCategoryChangedValue(ref _dbOtherName, value);
            }
        }
        private string _dbOtherName = string.Empty;

        /// <summary>
        /// BendType, VerticalBendType and VerticalUniversalBendType share PropertyOrder 203 and the
        /// same label. Each has its own filter class that decides when it is visible.
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.УголПоворота_Град_,
            Category = PlatformLocalizationDictionary.Основные,
            DefaultValue = ScsBendTypeEnum.DIRECT)]
        [DynamicPropertyFilter(typeof(DbScsGcFittingIsBendTypeVisible))]
        public ScsBendTypeEnum BendType { get; set; }

        [PropertyOrder(203)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.УголПоворота_Град_,
            Category = PlatformLocalizationDictionary.Основные,
            DefaultValue = ScsVerticalBendTypeEnum.ANGLE_90)]
        [DynamicPropertyFilter(typeof(DbScsGcFittingIsVerticalBendTypeVisible))]
        public ScsVerticalBendTypeEnum VerticalBendType { get; set; }

        [PropertyOrder(203)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.УголПоворота_Град_,
            Category = PlatformLocalizationDictionary.Основные,
            DefaultValue = ScsVerticalUniversalBendTypeEnum.ANGLE_90)]
        [DynamicPropertyFilter(typeof(DbScsGcFittingIsVerticalUniversalBendTypeVisible))]
        public ScsVerticalUniversalBendTypeEnum VerticalUniversalBendType { get; set; }

        /// <summary>
        /// BendAngle holds a numeric angle. Its visibility is decided by a separate filter for a
        /// custom angle, apart from the three enum angle fields.
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.Угол,
            Category = PlatformLocalizationDictionary.Основные)]
        [DynamicPropertyFilter(typeof(DbScsGcFittingIsCustomBendAngleVisibile))]
        public double BendAngle { get; set; }

        [PropertyOrder(205)]
        [DataFieldPrimitive(
            Text = Localization.WireCommonLocalizationDictionary.ТипПерехода,
            Category = PlatformLocalizationDictionary.Основные)]
        [DynamicPropertyFilter(typeof(DbScsGcFittingIsGutterPassageTypeVisible))]
        public ScsGutterPassageType GutterPassageType { get; set; }

        [PropertyOrder(206)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.ПоставляетсяСКрышкой,
            Category = PlatformLocalizationDictionary.Основные)]
        [DynamicPropertyFilter(typeof(DbScsGcFittingIsCoveredVisibility))]
        public bool IsCovered { get; set; }

        /// <summary>
        /// Height and Depth are the general dimensions. The tee fields (406–509) and cross fields
        /// (210–213) reuse the same labels under main-branch and outgoing-branch categories, each
        /// pair under its own filter.
        /// </summary>
        [DynamicPropertyFilter(typeof(DbScsGcFittingIsDimensionsVisible))]
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = Localization.WireCommonLocalizationDictionary.ВысотаБорта_Мм,
            Category = PlatformLocalizationDictionary.Габариты)]
        public double Height { get; set; }

        [DynamicPropertyFilter(typeof(DbScsGcFittingIsDimensionsVisible))]
        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = Localization.WireCommonLocalizationDictionary.ШиринаЭлемента_Мм,
            Category = PlatformLocalizationDictionary.Габариты)]
        public double Depth { get; set; }

        /// <summary>
        /// The MainBranch/OutBranch pair is shown through the T-branch filter, while the numbered
        /// 1Branch/2Branch pair below is shown through the X-branch filter.
        /// </summary>
        [DynamicPropertyFilter(typeof(DbScsGcFittingIsTBranchVisible))]
        [PropertyOrder(406)]
        [DataFieldPrimitive(Text = Localization.WireCommonLocalizationDictionary.ВысотаБорта_Мм,
            Category = Localization.WireCommonLocalizationDictionary.ГабаритыОсновнойВетки)]
        public double HeightMainBranch { get; set; }

        [DynamicPropertyFilter(typeof(DbScsGcFittingIsTBranchVisible))]
        [PropertyOrder(407)]
        [DataFieldPrimitive(
            Text = Localization.WireCommonLocalizationDictionary.ШиринаЭлемента_Мм,
            Category = Localization.WireCommonLocalizationDictionary.ГабаритыОсновнойВетки)]
        public double WidthMainBranch { get; set; }

        [DynamicPropertyFilter(typeof(DbScsGcFittingIsTBranchVisible))]
        [PropertyOrder(508)]
        [DataFieldPrimitive(Text = Localization.WireCommonLocalizationDictionary.ВысотаБорта_Мм,
            Category = Localization.WireCommonLocalizationDictionary.ГабаритыОтходящейВетки)]
        public double HeightOutBranch { get; set; }

        [DynamicPropertyFilter(typeof(DbScsGcFittingIsTBranchVisible))]
        [PropertyOrder(509)]
        [DataFieldPrimitive(Text = Localization.WireCommonLocalizationDictionary.ШиринаЭлемента_Мм,
            Category = Localization.WireCommonLocalizationDictionary.ГабаритыОтходящейВетки)]
        public double WidthOutBranch { get; set; }

        [DynamicPropertyFilter(typeof(DbScsGcFittingIsXBranchVisible))]
        [PropertyOrder(210)]
        [DataFieldPrimitive(Text = Localization.WireCommonLocalizationDictionary.ВысотаБорта_Мм,
          Category = Localization.WireCommonLocalizationDictionary.ГабаритыОсновнойВетки)]
        public double Height1Branch { get; set; }

        [DynamicPropertyFilter(typeof(DbScsGcFittingIsXBranchVisible))]
        [PropertyOrder(211)]
        [DataFieldPrimitive(
            Text = Localization.WireCommonLocalizationDictionary.ШиринаЭлемента_Мм,
            Category = Localization.WireCommonLocalizationDictionary.ГабаритыОсновнойВетки)]
        public double Width1Branch { get; set; }

        [DynamicPropertyFilter(typeof(DbScsGcFittingIsXBranchVisible))]
        [PropertyOrder(212)]
        [DataFieldPrimitive(Text = Localization.WireCommonLocalizationDictionary.ВысотаБорта_Мм,
            Category = Localization.WireCommonLocalizationDictionary.ГабаритыОтходящейВетки)]
        public double Height2Branch { get; set; }

        [DynamicPropertyFilter(typeof(DbScsGcFittingIsXBranchVisible))]
        [PropertyOrder(213)]
        [DataFieldPrimitive(
            Text = Localization.WireCommonLocalizationDictionary.ШиринаЭлемента_Мм,
            Category = Localization.WireCommonLocalizationDictionary.ГабаритыОтходящейВетки)]
        public double Width2Branch { get; set; }

        /// <summary>
        /// Mass is a string initialised to empty, not null, and the converter copies it unchanged
        /// into the accessory unit.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса,
            Category = PlatformLocalizationDictionary.Документация)]
        public override string Mass { get; set; } = string.Empty;

        public override string Category
        {
            get
            {
                // The localized group name is chosen by FittingType. Any enum value not listed in
                // the switch leaves this empty, so the result then starts with a backslash.
                string user = string.Empty;
                switch (FittingType)
                {
                    case ScsGutterFittingTypeEnum.BEND:
                        user += Localization.WireCommonLocalizationDictionary.СекцииУгловыеГоризонтальные.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER:
                        user += Localization.WireCommonLocalizationDictionary.СекцииУгловыеВертикальныеВнутренние.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER:
                        user += Localization.WireCommonLocalizationDictionary.СекцииУгловыеВертикальныеВнешние.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE:
                        user += Localization.WireCommonLocalizationDictionary.СекцииУгловыеВертикальныеУниверсальные.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.TRIPLE:
                        user += Localization.WireCommonLocalizationDictionary.СекцииТ_образныеГоризонтальные.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.CROSS:
                        user += Localization.WireCommonLocalizationDictionary.СекцииХ_образныеГоризонтальные.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.JOINT:
                        user += Localization.WireCommonLocalizationDictionary.СоединенияНаСтык.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.CORK:
                        user += Localization.WireCommonLocalizationDictionary.ТорцевыеЗаглушки.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.COLLAR:
                        user += Localization.WireCommonLocalizationDictionary.Хомуты.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.HORIZONTAL_PASSAGE:
                        user += Localization.WireCommonLocalizationDictionary.СекцииСоединительныеПереходныеГоризонтальные.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.VERTICAL_PASSAGE:
                        user += Localization.WireCommonLocalizationDictionary.СекцииСоединительныеПереходныеВертикальные.GetLocalizedString();
                        break;
                    case ScsGutterFittingTypeEnum.OTHER:
                        // For OTHER, DbOtherName becomes an extra path level under the accessories
                        // group. For example, a name "Bracket" gives accessories\Bracket\ followed
                        // by the base category, while an empty or null name gives just
                        // accessories\ followed by the base category.
                        if (string.IsNullOrEmpty(DbOtherName))
                        {
                            user += Localization.WireCommonLocalizationDictionary.Аксессуары.GetLocalizedString();
                        }
                        else
                        {
                            user += Localization.WireCommonLocalizationDictionary.Аксессуары.GetLocalizedString() + "\\" + DbOtherName;
                        }
                        break;
                }

                // The base category is always appended as the last segment, so a BEND gives the
                // horizontal-bend group, a backslash, then base.Category.
                user = user + "\\" + base.Category;


                return user;
            }
        }
        /// <summary>
        /// Returns DbName, so the record's text form is its name rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return DbName;
        }

    }

    /// <summary>
    /// Moves OTHER-type fittings out of the fitting source into the DbScsGcAccessoryUnit source.
    /// Records of every other fitting type are left in place.
    /// </summary>
    public sealed class DbGcAccessoryConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // The accessory source is looked up lazily and only once. If there are no OTHER
            // records, it is never looked up at all.
            IDataTypedSource accessorySource = null;

            // Collects the records to delete so they can be removed only after the enumeration of
            // DataObjects has finished.
            List<IDataObject> list = new List<IDataObject>();
            foreach (var dataObject in dataTypedSource.DataObjects)
            {
                var scsGcSectionFitting = dataObject.Object as DbScsGcFitting;
                // Only OTHER fittings are converted, and every other record is skipped without
                // change.
                if (scsGcSectionFitting.FittingType != ScsGutterFittingTypeEnum.OTHER) continue;
                list.Add(dataObject);
                var accessory = new DbScsGcAccessoryUnit();
                // SetDbDataFrom copies the shared base data. The four fields that belong to
                // fittings are then copied one by one.
                accessory.SetDbDataFrom(scsGcSectionFitting);
                accessory.CountPerBox = scsGcSectionFitting.CountPerBox;
                accessory.DbOtherName= scsGcSectionFitting.DbOtherName;
                accessory.Mass = scsGcSectionFitting.Mass;

                if (accessorySource == null)
                {
                    // The accessory source is reached through the data source that owns the first
                    // converted record, indexed by the DbScsGcAccessoryUnit type, and is reused
                    // for every later record.
                    accessorySource = dataObject.DataTypedSource.DataSource.DataTypedSources[typeof(DbScsGcAccessoryUnit)];
                }
                // Each converted fitting gets a new data object in the accessory source, and the
                // accessory unit is saved into it before the original is removed.
                accessorySource.AddNewDataObject().SaveObject(accessory);
            }

            // Deleting here, after the first loop, keeps DataObjects unchanged while it is being
            // walked. Each original is removed only after its copy has been saved.
            foreach (IDataObject dataObject in list)
            {
                dataTypedSource.RemoveDataObject(dataObject);
            }
        }

        /// <summary>
        /// The converter reports a priority level of 0.
        /// </summary>
        public int PriorityLevel => 0;
    }
}
