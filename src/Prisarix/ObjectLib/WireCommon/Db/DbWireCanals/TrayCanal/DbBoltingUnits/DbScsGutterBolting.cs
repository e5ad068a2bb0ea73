/*
 * Holds one tray mounting element record. СanalBoltingType decides what kind of element it is and,
 * together with ConsoleMountType, drives IsHeight and the Category path, while the
 * DynamicPropertyFilter types named on each property choose which fields are shown. Numeric guards
 * keep CountPerBox positive and refuse negative MaxLoading and MaxMomentum. EmptyObjRef is a
 * static slot filled by SetEmptyObject and shared by all instances. Through the DbConverter
 * attribute, DbGcBoltingAccessoryConverter moves CONNECTOR, CRONSH, HUNGER and OTHER rows out of
 * this type's table into the accessory table.
 */
using Prisarix.SCS;
using System;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.PropertyBuilder;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.BoltingUnits.PropertyVisible;
using static Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.BoltingUnits.PropertyVisible.PropertyVisible;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits
{
    /// <summary>
    /// The stored type name comes from nameof(ScsGutterBolting), which gives the string
    /// "ScsGutterBolting" rather than this class's own name.
    /// </summary>
    [DbConverter(typeof(DbGcBoltingAccessoryConverter))]
    [DataType(
        Name = nameof(ScsGutterBolting),
        Text = WireCommonLocalizationDictionary.ЭлементыКрепления,
        Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_КрепленияЛотков)]
    public sealed class DbScsGutterBolting : DbAcadDbData, IDbScsGutterBolting
    {
        /// <summary>
        /// ссылка для пустого объекта
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Sets a static, so the latest call from any instance replaces the value for all of
            // them.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Кол-во в упаковке в штуках
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воВУпаковке_М, Category = PlatformLocalizationDictionary.Общее, DefaultValue = 1d)]
        public double CountPerBox
        {
            // A stored value of zero or below reads as 1. The setter below already keeps such
            // values out, so the result is always positive.
            get => _countPerBox <= 0 ? 1 : _countPerBox;
            // Zero, negative or NaN input is stored as 1: for example -3 becomes 1, while 2.5 is
            // kept.
            set => _countPerBox = value > 0 ? value : 1;
        }

        /// <summary>
        /// Starts at 1 to match the DefaultValue of 1 on the attribute.
        /// </summary>
        private double _countPerBox = 1;

        /// <summary>
        /// Тип крепления ЭК
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента, Category = PlatformLocalizationDictionary.Система, DefaultValue = ScsGutterBoltingTypeEnum.POST)]
        public ScsGutterBoltingTypeEnum СanalBoltingType
        {
            get => _canalBoltingType;
            // Routed through SetCategoryChangedValue because the type selects the first part of
            // Category and decides whether DbOtherName appears in it.
            set => SetCategoryChangedValue(ref _canalBoltingType, value);
        }
        /// <summary>
        /// Has no initializer, so a new instance holds the enum's zero value until something
        /// assigns it.
        /// </summary>
        private ScsGutterBoltingTypeEnum _canalBoltingType;

        /// <summary>
        /// Наименование Аксессуара
        /// </summary>
        [PropertyOrder(203)]
        [DynamicPropertyFilter(typeof(IsCanalBoltingTypeOther))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипАксессуара_, Category = PlatformLocalizationDictionary.Система)]
        public String DbOtherName
        {
            get => _dbOtherName;
            // Also routed through SetCategoryChangedValue. This text enters Category only when the
            // type is OTHER.
            set => SetCategoryChangedValue(ref _dbOtherName, value);
        }
        private String _dbOtherName = String.Empty;

        /// <summary>
        /// Признак крепления Стойка
        /// </summary>
        [PropertyOrder(204)]
        [DynamicPropertyFilter(typeof(IsCanalBoltingTypePost))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Крепление, Category = PlatformLocalizationDictionary.Система, DefaultValue = ScsGcStandMountType.CELL)]
        public ScsGcStandMountType MountType { get; set; }

        /// <summary>
        /// Признак вида стойки
        /// </summary>
        [PropertyOrder(205)]
        [DynamicPropertyFilter(typeof(IsCanalBoltingTypePost))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВидСтойки, Category = PlatformLocalizationDictionary.Система, DefaultValue = ScsGcStandType.ONE_SIDE)]
        public ScsGcStandType StandType { get; set; }

        /// <summary>
        /// Тип консоли
        /// </summary>
        [PropertyOrder(208)]
        [DynamicPropertyFilter(typeof(IsCanalBoltingTypeConsole))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипКонсоли, Category = PlatformLocalizationDictionary.Система, DefaultValue = ScsGcConsoleMountType.POST)]
        public ScsGcConsoleMountType ConsoleMountType { get; set; }

        /// <summary>
        /// Максимальная нагрузка в кН
        /// </summary>
        [PropertyOrder(298)]
        [DynamicPropertyFilter(typeof(IsDbScsGutterBoltingMaxLoadingVisible))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.МаксимальнаяНагрузкаFmax_КH, Category = PlatformLocalizationDictionary.Данные, Name = "MaxLoadingDouble", Description = WireCommonLocalizationDictionary.МаксимальнаяРавномерноРаспределеннаяНагрузкаНаВсюШиринуЭлемента_КН)]
        public double MaxLoading
        {
            get => _maxLoading;
            set
            {
                // Negative values are ignored and the old value is kept: with 5 stored, setting -2
                // leaves 5, while 0 is accepted. NaN fails the test as well and is ignored.
                if (value >= 0)
                {
                    _maxLoading = value;
                }
            }
        }
        private double _maxLoading;

        /// <summary>
        /// Максимальный момент
        /// </summary>
        [PropertyOrder(299)]
        [DynamicPropertyFilter(typeof(IsCanalBoltingTypePost))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.МаксимальныйМоментMmax_H_м, Category = PlatformLocalizationDictionary.Данные, Name = "MaxMomentumDouble")]
        public double MaxMomentum
        {
            get => _maxMomentum;
            set
            {
                // Same guard as MaxLoading: any negative or NaN input leaves the previous moment
                // unchanged.
                if (value >= 0)
                {
                    _maxMomentum = value;
                }
            }
        }
        private double _maxMomentum;

        /// <summary>
        /// Высота, мм
        /// </summary>
        [PropertyOrder(400)]
        [DynamicPropertyFilter(typeof(IsDbScsGutterBoltingHeightVisible))]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.Геометрия)]
        public Double Heigth { get; set; }

        /// <summary>
        /// Признак наличия высоты у элемента
        /// </summary>
        [DataFieldPrimitive(Text = "IsHeight", Category = PlatformLocalizationDictionary.Геометрия, Visible = false, ReadOnly = true)]

        public bool IsHeight
        {
            // Worked out on every read from the type fields; nothing is stored.
            get
            {
                // POST, STUD and SUPPORT always have a height. CONSOLE has one only with mount
                // type POST or T_EDGE. A CONSOLE with any other mount type leaves the inner switch
                // through break and returns false, as does every element type not listed.
                switch (СanalBoltingType)
                {
                    case ScsGutterBoltingTypeEnum.POST:
                    case ScsGutterBoltingTypeEnum.STUD:
                    case ScsGutterBoltingTypeEnum.SUPPORT:
                        return true;
                    case ScsGutterBoltingTypeEnum.CONSOLE:
                        switch (ConsoleMountType)
                        {
                            case ScsGcConsoleMountType.POST:
                            case ScsGcConsoleMountType.T_EDGE:
                                return true;
                        }
                        break;
                }
                return false;
            }
            // The setter discards its argument, so any value written, including one read back from
            // storage, has no effect and the derived value wins.
            set { }
        }

        /// <summary>
        /// Полезная ширина, мм
        /// </summary>
        [PropertyOrder(400)]
        [DynamicPropertyFilter(typeof(DbScsGutterBoltingIsLengthVisible))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ПолезнаяШирина_Мм, Category = PlatformLocalizationDictionary.Геометрия)]
        public Double Length { get; set; }

        /// <summary>
        /// Длина профиля крепления, м
        /// </summary>
        [PropertyOrder(400)]
        [DynamicPropertyFilter(typeof(IsCanalBoltingTypeProfile))]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Длина_М, Category = PlatformLocalizationDictionary.Геометрия)]
        public Double ProfileLength { get; set; }

        /// <inheritdoc />
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Category = PlatformLocalizationDictionary.Данные)]
        public override String Mass { get; set; } = String.Empty;

        /// <inheritdoc />
        public override string Category
        {
            get
            {
                // Starts empty, so an element type not listed below contributes nothing: with
                // series "S1" such a type yields "\S1".
                var category = String.Empty;
                switch (СanalBoltingType)
                {
                    case ScsGutterBoltingTypeEnum.POST:
                        category += WireCommonLocalizationDictionary.Стойки.GetLocalizedString();
                        break;
                    case ScsGutterBoltingTypeEnum.STUD:
                        category += WireCommonLocalizationDictionary.Шпильки.GetLocalizedString();
                        break;
                    case ScsGutterBoltingTypeEnum.CROSSBAR:
                        category += WireCommonLocalizationDictionary.Перекладины.GetLocalizedString();
                        break;
                    case ScsGutterBoltingTypeEnum.CONNECTOR:
                        // CONNECTOR, CRONSH, HUNGER and OTHER are nested under the localized
                        // Аксессуары group with one backslash, giving two levels before the
                        // series.
                        category += WireCommonLocalizationDictionary.Аксессуары.GetLocalizedString() + @"\" + WireCommonLocalizationDictionary.Соединители.GetLocalizedString();
                        break;
                    case ScsGutterBoltingTypeEnum.SUPPORT:
                        category += WireCommonLocalizationDictionary.Суппорты.GetLocalizedString();
                        break;
                    case ScsGutterBoltingTypeEnum.CONSOLE:
                        category += WireCommonLocalizationDictionary.Консоли.GetLocalizedString();
                        break;
                    case ScsGutterBoltingTypeEnum.CRONSH:
                        category += WireCommonLocalizationDictionary.Аксессуары.GetLocalizedString() + @"\" + WireCommonLocalizationDictionary.Кронштейны.GetLocalizedString();
                        break;
                    case ScsGutterBoltingTypeEnum.HUNGER:
                        category += WireCommonLocalizationDictionary.Аксессуары.GetLocalizedString() + @"\" + WireCommonLocalizationDictionary.Подвес.GetLocalizedString();
                        break;
                    case ScsGutterBoltingTypeEnum.CRAMP:
                        category += WireCommonLocalizationDictionary.Cramp.Localize();
                        break;
                    case ScsGutterBoltingTypeEnum.OTHER:
                        // For OTHER, the second level is the user-entered DbOtherName instead of a
                        // fixed localized word.
                        category += WireCommonLocalizationDictionary.Аксессуары.GetLocalizedString() + @"\";
                        category += DbOtherName;
                        break;
                    case ScsGutterBoltingTypeEnum.PROFILE:
                        category += WireCommonLocalizationDictionary.Профили.GetLocalizedString();
                        break;
                }
                // The series is appended with a backslash in every case. A POST element with
                // series "S1" gives the localized Стойки text followed by "\S1", and with an empty
                // series the path ends in a backslash.
                category += @"\" + DbSeries;
                return category;
            }
        }

        /// <inheritdoc />
        public override String ToString()
        {
            // Shows only DbName, without element type or series.
            return DbName;
        }
    }
}
