/*
 * Models a cable or wire mark as an editable database object: a mark name, a category (power,
 * control, pair or optic), voltage and temperature limits, and links to insulation and conductor
 * material records. The category is picked from the running application type when the object is
 * built or created in the database, and the setters for the category and both material links pass
 * through CategoryUtils.SetCategoryChangedValue. The category drives the displayed name, the
 * Category string, the PropertyVisible filters named on properties, and the choices the nested
 * converter offers, while ElWireMarkPreFilter screens marks by category per application.
 */
using Prisarix.Data;
using Prisarix.Graphic;
using System.ComponentModel;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.PropertyVisible;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Kit.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
    /// <summary>
    /// PreFilter ties ElWireMarkPreFilter to this data type; implementing IWireCategoryProvider is
    /// what lets the PropertyVisible filters named on the properties below be constructed from this
    /// object.
    /// </summary>
    [DataType(Text = WireCommonLocalizationDictionary.МаркиКабелейИПроводов, Name = "ElWireMark", Category = WireCommonLocalizationDictionary.Кабельно_проводниковаяПродукция, PreFilter = typeof(ElWireMarkPreFilter))]
    public sealed class ElWireMark : CategoryUtilsProviderBase, IDbIdProvider, ICategoryProvider, INotifyPropertyChanged, INotSpecExtraEquipment, IDbConstructObject, IWireCategoryProvider
    {
        #region Поля

        public int DbId { get; set; }

        /// <summary>
        /// Backing field for WireCategory; it is written only through the property setter, so every
        /// category change passes through SetCategoryChangedValue.
        /// </summary>
        private DbWireCategory _wireCategory;
        /// <summary>
        /// Backing fields for the two material links; either may be null, which
        /// IsolationMaterialSafe and MaterialSafe cover with shared empty instances.
        /// </summary>
        private ElWireIsolationMaterial _isolationMaterial;
        private ElWireConductMaterial _material;

        #endregion Поля

        #region Конструкторы

        /// <summary>
        /// Sets the given category through the property setter, so even the initial value goes
        /// through SetCategoryChangedValue; the application-based default is not applied here.
        /// </summary>
        public ElWireMark(DbWireCategory wireCategory)
        {
            WireCategory = wireCategory;
        }

        /// <summary>
        /// Picks the category from the current application type; field initializers such as
        /// MarkName, Voltage and the temperature limits have already run by this point.
        /// </summary>
        public ElWireMark()
        {
            SetDefWireCategory();
        }

        #endregion Конструкторы

        #region Пустой объект

        /// <summary>
        /// Built with the parameterless constructor when the type is first initialized, so its
        /// category reflects the application type at that moment and does not follow later changes.
        /// </summary>
        public static ElWireMark EmptyWireMark { get; } = new ElWireMark();

        #endregion Пустой объект

        #region Реализация интерфейса IDbConstructObject

        /// <summary>
        /// Re-applies the application default when the object is created in the database, replacing
        /// any category the constructor had set.
        /// </summary>
        void IDbConstructObject.OnCreateInDb()
        {
            SetDefWireCategory();
        }

        /// <summary>
        /// Maps application type to a default category: Electrica gives POWER, SCS and OPS give
        /// PAIR, and any other value falls back to POWER. For example, under OPS a new mark starts
        /// as PAIR even though the converter below offers all four categories there.
        /// </summary>
        private void SetDefWireCategory()
        {
            switch (ApplicationInformation.ApplicationType)
            {
                case ApplicationTypeEnum.Electrica:
                    WireCategory = DbWireCategory.POWER;
                    break;
                case ApplicationTypeEnum.SCS:
                    WireCategory = DbWireCategory.PAIR;
                    break;
                case ApplicationTypeEnum.OPS:
                    WireCategory = DbWireCategory.PAIR;
                    break;
                default:
                    WireCategory = DbWireCategory.POWER;
                    break;
            }
        }

        #endregion Реализация интерфейса IDbConstructObject

        #region Реализация интерфейса ICategoryProvider, Prisarix.Studio.ICategoryUtilsProvider

        /// <summary>
        /// Explicit interface view forwarding to the public Category; because that setter ignores
        /// its value, assigning through ICategoryProvider changes nothing.
        /// </summary>
        string ICategoryProvider.Category
        {
            get => Category;
            set => Category = value;
        }

        /// <summary>
        /// Установить значение с учетом категорий
        /// </summary>
        /// <param name="valRef">Ссылка на поле</param>
        /// <param name="newValue">Новое значение</param>
        private void SetCategoryChangedValue<T>(ref T valRef, T newValue) => CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this);

        /// <summary>
        /// The category string is derived from WireCategory on every read, so it cannot drift from
        /// the enum; the setter discards input, leaving WireCategory as the only way to change it.
        /// </summary>
        public override string Category
        {
            get { return WireCategoryName; }
            set { }
        }

        /// <summary>
        /// Returns the localized caption for the current category, looked up on every read rather
        /// than cached.
        /// </summary>
        public string WireCategoryName
        {
            get
            {
                switch (WireCategory)
                {
                    case DbWireCategory.POWER:
                        return Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Силовые);
                    case DbWireCategory.CONTROL:
                        return Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Контрольные);
                    case DbWireCategory.PAIR:
                        return Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Пара_ВитаяПара);
                    case DbWireCategory.OPTIC:
                        return Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Оптоволоконные);
                    // Any category value outside the four handled cases yields an empty string, so
                    // Category is empty as well.
                    default:
                        return string.Empty;
                }
            }
        }

        #endregion Реализация интерфейса ICategoryProvider, Prisarix.Studio.ICategoryUtilsProvider

        #region Свойства

        /// <summary>
        /// Название марки кабеля или провода для списка выбора
        /// </summary>
        [PropertyOrder(99)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяМарки, Main = true, Category = PlatformLocalizationDictionary.Общая, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsWireCategoryPower))]
        public string MarkNameMain
        {
            // Builds the display name; only power marks carry the voltage suffix, and the
            // DynamicPropertyFilter above shows this property only for power marks.
            get
            {
                if (WireCategory == DbWireCategory.POWER)
                {
                    string str = Prisarix.Extensions.DoubleParser.ToString(Voltage, null);
                    // The comma-to-dot swap keeps the suffix dotted even when the number text uses
                    // a comma: MarkName M1 with Voltage 0.66 becomes M1-0.66 either way.
                    str = str.Replace(',', '.');
                    return MarkName + "-" + str;
                }
                // Non-power marks show the bare mark name, which defaults to an empty string.
                return MarkName;
            }
            set { }
        }

        /// <summary>
        /// Название марки кабеля или провода
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Марка, Name = "markName", Category = PlatformLocalizationDictionary.Общая)]
        public string MarkName { set; get; } = string.Empty;

        /// <summary>
        /// Тип кабеля или провода
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипКабеля, Category = PlatformLocalizationDictionary.Общая, DefaultValue = DbWireCategory.POWER, TypeConverter = typeof(WireCategoryValuesConverter))]
        public DbWireCategory WireCategory
        {
            get
            {
                return _wireCategory;
            }
            set
            {
                // Routes through CategoryUtils with this object instead of a plain field write;
                // assigning _wireCategory directly would bypass that helper.
                SetCategoryChangedValue(ref _wireCategory, value);
            }
        }

        /// <summary>
        /// Примечание к марке кабеля или провода
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Примечание, Name = "сomment", Category = PlatformLocalizationDictionary.Общая, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public string Сomment { set; get; } = string.Empty;

        /// <summary>
        /// Значение поля примечание Раздела Спецификация
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ОписаниеВСпец_, Name = "SpecСomment", Category = PlatformLocalizationDictionary.Общая, MaxLength = 4096)]
        public string SpecСomment { set; get; } = string.Empty;

        /// <summary>
        /// Документ (ТУ)
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Документ, Name = "DbDocument", Category = PlatformLocalizationDictionary.Общая)]
        public string DbDocument { set; get; } = string.Empty;

        #region ТКЭ

        /// <summary>
        /// [ТКЭ] Номинальное рабочее напряжение, кВ
        /// </summary>
        [PropertyOrder(200)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsWireCategoryNotOptic))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.RatedVoltage_kV, Name = "voltage", Category = PlatformLocalizationDictionary.Расчет, DefaultValue = 0.66)]
        public double Voltage { set; get; } = 0.66;

        /// <summary>
        /// [ТКЭ] Высшая допустимая температура окружающей среды, C
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВысшаяДопуст_Темп_ОкружающейСреды__С, Name = "higherPermTemp", Category = PlatformLocalizationDictionary.Расчет, Description = WireCommonLocalizationDictionary.ВысшаяДопустимаяТемператураОкружающейСреды__С, DefaultValue = 50.0)]
        public double HigherPermTemp { set; get; } = 50.0;

        /// <summary>
        /// [ТКЭ] Низшая допустимая температура воздуха, С
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.НизшаяДопуст_Темп_ОкружающейСреды__С, Name = "lowerPermTemp", Category = PlatformLocalizationDictionary.Расчет, Description = WireCommonLocalizationDictionary.НизшаяДопустимаяТемператураОкружающейСреды__С, DefaultValue = -50.0)]
        public double LowerPermTemp { set; get; } = -50.0;

        /// <summary>
        /// Материал находящегося на жилах кабеля изоляционного материала
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.МатериалИзоляции, Name = "isolationMaterialId", Category = PlatformLocalizationDictionary.Расчеты, Application = new[] { ApplicationTypeEnum.Electrica })]
        public ElWireIsolationMaterial IsolationMaterial
        {
            get
            {
                return _isolationMaterial;
            }
            set
            {
                // Same path as WireCategory; null is accepted here and later read through
                // IsolationMaterialSafe.
                SetCategoryChangedValue(ref _isolationMaterial, value);
            }
        }

        /// <summary>
        /// Безопасный доступ к материалу изоляции
        /// </summary>
        public ElWireIsolationMaterial IsolationMaterialSafe => IsolationMaterial ?? ElWireIsolationMaterial.EmptyWireIsolationMaterial;

        /// <summary>
        /// [ТКЭ] Материал жил
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.МатериалЖил, Category = PlatformLocalizationDictionary.Расчеты, Name = "materialId", Application = new[] { ApplicationTypeEnum.Electrica })]
        public ElWireConductMaterial Material
        {
            get
            {
                return _material;
            }
            set
            {
                // Same path as the insulation link; null is accepted and later read through
                // MaterialSafe.
                SetCategoryChangedValue(ref _material, value);
            }
        }

        /// <summary>
        /// Материал жил с проверкой на null
        /// </summary>
        public ElWireConductMaterial MaterialSafe => Material ?? ElWireConductMaterial.EmptyWireConductMaterial;

        /// <summary>
        /// Минимальный радиус изгиба в диаметрах проводника
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary._R_D_КратностьМинимальногоРадиусаИзгибаКДиаметруКабеля_О_е_, Name = "minBendRadius", Description = WireCommonLocalizationDictionary.КратностьМинимальногоРадиусаИзгибаКДиаметруКабеля_R_D__О_е_, Category = PlatformLocalizationDictionary.Расчеты, Application = new[] { ApplicationTypeEnum.Electrica })]
        public double MinBendRadius { get; set; } = 1.0;

        /// <summary>
        /// Both the attribute default and the initializer use ARMOR, so a new object and the
        /// declared default agree.
        /// </summary>
        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Защита, Name = "WireArmor", Category = PlatformLocalizationDictionary.Расчеты, DefaultValue = ElWireArmorEnum.ARMOR, Application = new[] { ApplicationTypeEnum.Electrica })]
        public ElWireArmorEnum WireArmor { get; set; } = ElWireArmorEnum.ARMOR;

        /// <summary>
        /// Тип оболочки кабеля, вида горения кабеля
        /// </summary>
        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипОболочки, Category = PlatformLocalizationDictionary.Расчеты, Name = "WireShellFire", DefaultValue = ElWireShellFireEnum.FIRE_SAFE_BUNCH, Application = new[] { ApplicationTypeEnum.Electrica })]
        public ElWireShellFireEnum WireShellFire { get; set; }

        #endregion ТКЭ

        #endregion Свойства

        #region Методы

        /// <summary>
        /// Получить строковое представление объекта
        /// </summary>
        /// <returns>Строковое представление объекта</returns>
        public override string ToString()
        {
            // Uses MarkNameMain, so lists show power marks with their voltage suffix and other
            // marks by name alone.
            return MarkNameMain;
        }

        #endregion Методы

        #region Конвертеры

        /// <summary>
        /// Конвертер, возвращающий список доступных типов кабелей для текущего приложения
        /// </summary>
        private sealed class WireCategoryValuesConverter : ValueListConverter<object, DbWireCategory>
        {
            /// <summary>
            /// Builds the choices offered for WireCategory from the application type; the objects
            /// argument is not read.
            /// </summary>
            protected override List<DbWireCategory> GetValues(object objects)
            {
                var itemsList = new List<DbWireCategory>();
                switch (ApplicationInformation.ApplicationType)
                {
                    // Electrica offers POWER, CONTROL and PAIR, leaving out OPTIC, in line with
                    // ElWireMarkPreFilter rejecting optic marks there.
                    case ApplicationTypeEnum.Electrica:
                        itemsList.Add(DbWireCategory.POWER);
                        itemsList.Add(DbWireCategory.CONTROL);
                        itemsList.Add(DbWireCategory.PAIR);
                        break;
                    // SCS offers only PAIR and OPTIC, exactly the categories the prefilters let
                    // through for SCS.
                    case ApplicationTypeEnum.SCS:
                        itemsList.Add(DbWireCategory.PAIR);
                        itemsList.Add(DbWireCategory.OPTIC);
                        break;
                    // Other application types, OPS included, get all four categories.
                    default:
                        itemsList.Add(DbWireCategory.POWER);
                        itemsList.Add(DbWireCategory.CONTROL);
                        itemsList.Add(DbWireCategory.PAIR);
                        itemsList.Add(DbWireCategory.OPTIC);
                        break;
                }
                // A fresh list is built on every call, so a caller can change it without affecting
                // later calls.
                return itemsList;
            }
        }

        #endregion Конвертеры
    }
}
