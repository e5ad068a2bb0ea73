/*
 * Models a residual-current circuit breaker as a database object whose properties (purpose, NCU
 * name, trip setting, poles, ratings, module layout) are shown in a property grid in the
 * categories ordered above. The pole count feeds two derived values: PhaseCount, used when filling
 * a feeder, and, together with Purpose and DbSeries, the Category string. A non-empty NameNcu
 * takes precedence over DbName for both the specification name and the short name. The class also
 * serves as a feeder component and as a property-grid image provider. It names itself with the
 * localized Uzo string and takes its image from DbImageRef.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Выключатель автоматический дифференциального тока.
    /// </summary>
    [DataType(Name = "ElUzo", Text = ElsLocalizationDictionary.Uzo, Category = ElsLocalizationDictionary.КоммутационныеАппараты)]
    [CategoryOrders(PlatformLocalizationDictionary.ПриУстановке, 1,
        PlatformLocalizationDictionary.ЭлектрическиеСвойства, 2,
        PlatformLocalizationDictionary.ФизическиеСвойства, 3,
        PlatformLocalizationDictionary.Общее, 4,
        PlatformLocalizationDictionary.Срабатывание, 5,
        PlatformLocalizationDictionary.Исполнение, 6)]
    public sealed class DbElUzo : ElDbCommutationalDeviceBase, IPropertyGridImageProvider, IDbFiderGadget, IDbIsModuleProvider
    {
        private string _purpose = string.Empty;
        /// <summary>
        /// Starts as NOT_SET, so a fresh object reports PhaseCount ONE and a Category without the
        /// scheme part until a pole count is set.
        /// </summary>
        private ElUzoPoleCountEnum _poleCount = ElUzoPoleCountEnum.NOT_SET;
        private string _nameNcu = string.Empty;
        /// <summary>
        /// Raw stored value; reads go through ActiveResistance, which clamps it.
        /// </summary>
        private double _activeResistance;

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Stores into a static property, so every DbElUzo instance shares one empty-object
            // reference and the most recent call wins.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Пустой объект
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// Краткое содержание объекта
        /// </summary>
        public override string ToString()
        {
            // Shows only DbName, not NameNcu, even when NameNcu is filled.
            return DbName;
        }

        /// <summary>
        ///     Назначение выключателя.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Назначение, Category = PlatformLocalizationDictionary.ПриУстановке, Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string Purpose
        {
            // A null backing value reads as an empty string, so Category and other callers never
            // see null from this getter.
            get { return _purpose ?? String.Empty; }
            // Purpose and DbPoleCount are the two inputs to Category that are set through
            // SetCategoryChangedValue; DbSeries, the third input, is not handled in this class.
            set { SetCategoryChangedValue(ref _purpose, value); }
        }

        /// <summary>
        /// Наименование в составе НКУ
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаименованиеВСоставеНКУ, Name = "NameNcu", Category = PlatformLocalizationDictionary.ПриУстановке)]
        public string NameNcu
        {
            get { return _nameNcu; }
            set
            {
                _nameNcu = value;
                // Raises the change event for "Text" rather than "NameNcu", because the displayed
                // name depends on NameNcu through NameNcu_OR_DbName and GetShortName.
                InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }

        /// <summary>
        /// Наименование в Спецификации
        /// </summary>
        [SpecField(Category = PlatformLocalizationDictionary.ПриУстановке, Text = "NameNcu/(DbName if NameNcu empty)")]
        public string NameNcu_OR_DbName
        {
            get
            {
                // An empty or null NameNcu falls back to DbName; for example, NameNcu "" and
                // DbName "X" give "X". GetShortName uses the same rule.
                return !string.IsNullOrEmpty(NameNcu) ? NameNcu : DbName;
            }
        }

        /// <summary>
        /// Ток уставки дифференциального расцепителя
        /// </summary>
        [PropertyOrder(200)]
        [DataOldPrimitiveTableFieldName("CurScale", "CurrentScaleUzo", "Scale")]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТокУставкиДифференциальногоРасцепителяI__MA, Category = PlatformLocalizationDictionary.ЭлектрическиеСвойства, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string CurrentScaleUzo { get; set; }


        /// <summary>
        /// Количество фаз (для заполнения фидера)
        /// </summary>
        public PhaseCountEnum PhaseCount
        {
            get
            {
                // Maps pole layouts to a phase count for feeder filling. NOT_SET, 1PN and 2P give
                // ONE; 3P, 3PN and 4P give THREE; any other enum value also gives ONE.
                switch (DbPoleCount)
                {
                    case ElUzoPoleCountEnum.NOT_SET:
                    case ElUzoPoleCountEnum.PC_1PN:
                    case ElUzoPoleCountEnum.PC_2P:

                        return PhaseCountEnum.ONE;

                    case ElUzoPoleCountEnum.PC_4P:
                    case ElUzoPoleCountEnum.PC_3P:
                    case ElUzoPoleCountEnum.PC_3PN:

                        return PhaseCountEnum.THREE;

                    default:
                        return PhaseCountEnum.ONE;
                }
            }
        }

        /// <summary>
        ///     Количество полюсов.
        /// </summary>
        [PropertyOrder(202)]
        [EvosProperty(typeof(EvosElUzoPoleCountEnumPropertySetter), false)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.PoleCount, Name = "DbPoleCountEnum", Category = PlatformLocalizationDictionary.ЭлектрическиеСвойства, DefaultValue = ElUzoPoleCountEnum.NOT_SET)]
        public ElUzoPoleCountEnum DbPoleCount
        {
            get { return _poleCount; }
            // Goes through SetCategoryChangedValue because both Category and PhaseCount are
            // derived from this value.
            set { SetCategoryChangedValue(ref _poleCount, value); }
        }

        /// <summary>
        /// Максимальное сечение подключаемого проводника
        /// </summary>
        [PropertyOrder(404)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Макс_СечениеПроводника, Name = "MaxCordS", Category = PlatformLocalizationDictionary.Общее)]
        public double DbMaxCordS { get; set; }

        /// <summary>
        ///     Активное сопротивление полюса, МОм.
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.АктивноеСопротивлениеПолюсаR_МОм, Category = PlatformLocalizationDictionary.ФизическиеСвойства)]
        public double ActiveResistance
        {
            // Reading never yields a negative: a stored value of -3, 0 or NaN reads as 0, while
            // 0.5 reads as 0.5. The setter stores any value unchanged.
            get { return _activeResistance > 0 ? _activeResistance : 0; }
            set { _activeResistance = value; }
        }

        /// <summary>
        /// Номинальный ток , А.
        /// </summary>
        [PropertyOrder(199)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НоминальныйТокIn_А, Name = "DbNominalCur", Category = PlatformLocalizationDictionary.ЭлектрическиеСвойства)]
        public double DbNominalCur { get; set; } = 5;

        /// <summary>
        /// Номинальное напряжение , В.
        /// </summary>
        [PropertyOrder(198)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.НоминальноеНапряжениеU__В, Name = "DbVoltage", Category = PlatformLocalizationDictionary.ЭлектрическиеСвойства)]
        public double DbVoltage { get; set; } = 220;


        /// <summary>
        /// Модульный
        /// </summary>
        [PropertyOrder(503)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Модульный, Category = PlatformLocalizationDictionary.Исполнение)]
        public bool DbIsModule { get; set; }


        /// <summary>
        /// Количество модулей, Шт
        /// </summary>
        [PropertyOrder(504)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbIsModule))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоличествоМодулей18мм_Шт, Category = PlatformLocalizationDictionary.Исполнение)]
        public double DbModuleCount { get; set; }

        /// <summary>
        /// Категория.
        /// </summary>
        public override string Category
        {
            get
            {
                // The scheme part is added only when a pole count is set. It is built from the
                // localized Схема__0_ format string and the enum's string value. When the pole
                // count is NOT_SET it is null, and CombineCategory receives only Purpose and
                // DbSeries.
                var poleCount = DbPoleCount != ElUzoPoleCountEnum.NOT_SET ? string.Format(ElsLocalizationDictionary.Схема__0_.GetLocalizedString(), EnumManager.GetStringValue(typeof(ElUzoPoleCountEnum), DbPoleCount)) : null;
                return StringUtils.CombineCategory(Purpose, DbSeries, poleCount);
            }
            // Category is computed on every read, so assigned values are discarded.
            set {  }
        }

        public string GetShortName()
        {
            return !string.IsNullOrEmpty(NameNcu) ? NameNcu : DbName;
        }
        
        public string GetDefaultShortName()
        {
            // Returns the same localized text as FiderGadgetName, independent of any entered name.
            return LocalizationManager.Localize(ElsLocalizationDictionary.Uzo);
        }


        /// <summary>
        /// Компонент в составе фидера
        /// </summary>
        public string FiderGadgetName
        {
            get { return LocalizationManager.Localize(ElsLocalizationDictionary.Uzo); }
        }

        /// <summary>
        /// Yields null when no image reference is set.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        public event EventHandler PropertyGridImageChanged;
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // Raises the event with this object as sender; it does nothing when there are no
            // subscribers.
            PropertyGridImageChanged?.Invoke(this, e);
        }
    }
}
