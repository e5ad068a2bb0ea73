/*
 * Describes one tray accessory record stored in the product database. Each public property carries
 * attributes that set its display order, localized label, group and default, and Height, Width and
 * PassWidth also name a filter type that decides when they are shown. Category is not stored but
 * derived by joining DbOtherName and DbSeries, and DbOtherName's setter goes through
 * SetCategoryChangedValue rather than a plain assignment. CountPerBox keeps its value positive on
 * both read and write. EmptyObjRef is a static slot filled through SetEmptyObject and shared by
 * every instance.
 */
using System;
using Prisarix.Data;
using Prisarix.Studio;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.PropertyBuilder;
using static Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.PropertyBuilder.PropertyBuilder;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.PropertyVisible;
using static Prisarix.ObjectLib.WireCommon.Db.PropertyVisible.PropertyVisible;
using Prisarix.CAE.Db;
using Prisarix.Kit.Reflection;
using Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories
{
    /// <summary>
    /// Базовый класс для БД аксессуаров лоткового крепления
    /// </summary>
    [DbConverter(typeof(DbScsGcAccessoryUnitConverter))]
    [DataType(
        Text = WireCommonLocalizationDictionary.АксессуарыЛотков,
        Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Лотки)]
    public sealed class DbScsGcAccessoryUnit : DbAcadDbData, IDbImageProvider, IDbScsGcAccessoryUnit
    {
        /// <inheritdoc />
        public override String ToString()
        {
            // Shows the record by DbName alone, so two records with the same name but different
            // series print the same.
            return DbName;
        }

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Writes a static property, so the object passed in the latest call on any instance is
            // the one every instance sees.
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// ссылка для пустого объекта
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
        /// <summary>
        /// Кол-во в упаковке в штуках
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воВУпаковке_Шт, Category = PlatformLocalizationDictionary.Общее, DefaultValue = 1d)]
        public double CountPerBox
        {
            // A stored value of zero or below reads as 1. The setter already keeps such values
            // out, so the value handed out is always positive.
            get => _countPerBox <= 0 ? 1 : _countPerBox;
            // Zero, negative or NaN input is replaced by 1 instead of being rejected, so setting
            // -5 stores 1, while a positive fraction such as 0.5 is kept.
            set => _countPerBox = value > 0 ? value : 1;
        }
        /// <summary>
        /// Starts at 1, matching the DefaultValue of 1 declared on the attribute.
        /// </summary>
        private double _countPerBox = 1;

        /// <summary>
        /// Подбирать По размерам ЭК
        /// </summary>
        [PropertyOrder(399)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ПодбиратьПоРазмерамЛотка, Category = PlatformLocalizationDictionary.Геометрия, DefaultValue = DbGcMsAcceesorySelectType.NO)]
        public DbGcMsAcceesorySelectType AccessorySelectType { get; set; }

        /// <summary>
        /// Тип аксессуара ЭК
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипАксессуара, Category = PlatformLocalizationDictionary.Система, DefaultValue = DbGcMsAccesoryType.OTHER, Visible = false)]
        public DbGcMsAccesoryType AccessoryType { get; set; }

        /// <summary>
        /// Наименование Типа Аксессуара
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.НаименованиеТипаАксессуара, Category = PlatformLocalizationDictionary.Система, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public String DbOtherName
        {
            get => _dbOtherName;
            // Routed through SetCategoryChangedValue because this text is the first part of
            // Category.
            set => SetCategoryChangedValue(ref _dbOtherName, value);
        }
        private string _dbOtherName = string.Empty;

        /// <summary>
        /// Моделируемая высота, мм
        /// </summary>
        [PropertyOrder(400)]
        [DynamicPropertyFilter(typeof(IsDbScsGcAccessoryUnitHeight))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВысотаБортаЛотка_Мм, Category = PlatformLocalizationDictionary.Геометрия)]
        public Double Height { get; set; }

        /// <summary>
        /// Ширина, мм
        /// </summary>
        [PropertyOrder(401)]
        [DynamicPropertyFilter(typeof(IsDbScsGcAccessoryUnitWidth))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаЛотка_Мм, Category = PlatformLocalizationDictionary.Геометрия)]
        public Double Width { get; set; }

        /// <summary>
        /// Перепад, мм
        /// </summary>
        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ПерепадШириныЛотка_Мм, Category = PlatformLocalizationDictionary.Геометрия)]
        [DynamicPropertyFilter(typeof(IsDbScsGcAccessoryUnitPassWidth))]
        [DynamicPropertyText(typeof(PassWidthText))]
        public Double PassWidth { get; set; }

        /// <summary>
        /// Масса в кг.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Category = PlatformLocalizationDictionary.Данные)]
        public override String Mass { get; set; } = string.Empty;

        /// <summary>
        /// Builds the category path: DbOtherName alone when there is no series, otherwise the name
        /// and the series joined by one backslash.
        /// </summary>
        private string CategoryName
        {
            get
            {
                // A null or empty series adds no separator, so the path never ends in a backslash.
                if (string.IsNullOrEmpty(DbSeries))
                {
                    return DbOtherName;
                }
                // For example DbOtherName "Clamps" and DbSeries "S2" give "Clamps\S2". With an
                // empty DbOtherName the path starts with the backslash, as in "\S2".
                return DbOtherName + @"\" + DbSeries;
            }
        }

        /// <inheritdoc />
        public override string Category => CategoryName;

        /// <inheritdoc />
        public Enum Image => Images.Material;
    }
}
