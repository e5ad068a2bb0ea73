/*
 * Defines the catalog record for an automatic circuit breaker. It exposes its data as attributed
 * properties, and the attributes supply each property's label, grid category, order, default,
 * legacy field names and visibility filter. Three boolean release flags (thermal, electromagnetic
 * and electronic) are combined into the derived IsHeatGuard and IsKzGuard flags, and these are
 * what the overload-zone and short-circuit-zone filters are named after. The pole count drives
 * PhaseCount, Voltage and the composed Category string. Several numeric getters and setters clamp
 * or replace out-of-range values, so a value read back can differ from the value stored. Each of
 * Purpose, UserCategory and DbPoleCount, the inputs to Category, is assigned through the base
 * helper SetCategoryChangedValue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evos.Api.Common.Families;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.AcElectricalEquipment;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.ObjectLib.ESN.Db.Model;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;
using PhaseCountEnum = Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum;
using ElsLocalizationDictionary = Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary;
using PlatformLocalizationDictionary = Prisarix.PlatformLocalizationDictionary;
using WireCommonLocalizationDictionary = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;


namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Pairs each property-grid category key with a rank from 1 to 11, which sets the order of the
    /// groups. General comes first and geometry comes last.
    /// </summary>
    [CategoryOrders(PlatformLocalizationDictionary.Общие, 1, PlatformLocalizationDictionary.Основные_параметры, 2, ElsLocalizationDictionary.ТипыРасцепителей, 3, ElsLocalizationDictionary.РасцепительВЗонеПерегрузки, 4, ElsLocalizationDictionary.РасцепительВЗонеКЗ, 5, ElsLocalizationDictionary.РасцепительМгновенныйВЗонеКЗ, 6, ElsLocalizationDictionary.РасцепительДифференциальный, 7, PlatformLocalizationDictionary.Макромодель, 8, PlatformLocalizationDictionary.Условия_работы, 9, PlatformLocalizationDictionary.Электротехника, 10, PlatformLocalizationDictionary.Геометрия, 11)]
    [DataType(Name = "ElAutomat", Text = ElsLocalizationDictionary.АвтоматическиеВыключатели, Category = ElsLocalizationDictionary.КоммутационныеАппараты, MenuProvider = typeof(ElAutomatMenuProvider))]
    public sealed class DbElAutomat : ElDbCommutationalDeviceBase, IDbFiderGadget, IDbElAutomat, IGuardAndCurrentChoiceProvider, IDbIsModuleProvider, IPropertyGridImageProvider, ICurrentScaleProvider, IVoltageTypeProvider
    {
        /// <summary>
        /// Назначение автоматического выключателя
        /// Исходит от автоматического выключателя бета.
        /// </summary>
        private string _purpose = string.Empty;
        /// <summary>
        /// Shares order 101 with DbSeries. Its description key is the one that Series, UserCategory
        /// and DbPoleCount also use, which matches the four values that Category combines.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Назначение, Category = PlatformLocalizationDictionary.Общие, Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string Purpose
        {
            // Substitutes an empty string for a null field, so Category never receives null from
            // this part. UserCategory has no such guard.
            get { return (_purpose == null) ? string.Empty : _purpose; }
            // Assignment goes through SetCategoryChangedValue instead of a plain field write,
            // because Purpose is one of the inputs to Category.
            set { SetCategoryChangedValue(ref _purpose, value); }
        }

        /// <summary>
        /// Overrides the base DbSeries only to attach grid attributes and the persisted name
        /// "Series". Storage stays in the base class.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Серия, Name = "Series", Category = PlatformLocalizationDictionary.Общие, Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public override string DbSeries
        {
            // Pure pass-through to the base property. Any base-class behaviour on get or set still
            // applies.
            get { return base.DbSeries; }
            set { base.DbSeries = value; }
        }

        /// <summary>
        /// Starts as an empty string. The getter below returns the field as it is, including null
        /// if null was ever stored.
        /// </summary>
        private string _userCategory = string.Empty;
        /// <summary>
        /// Категория автоматического выключателя
        /// Задает пользователь (проставлет отметки)
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.Общие, Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string UserCategory
        {
            // Unlike Purpose, this getter applies no null substitution.
            get { return _userCategory; }
            set { SetCategoryChangedValue(ref _userCategory, value); }
        }

        /// <summary>
        /// Признак диффиринциального автоматического выключателя
        /// </summary>
        private bool _hasUzo;
        /// <summary>
        /// Thermal release flag. IsHeatR and IsElMagR both carry the same legacy field name
        /// "DbAutomatType".
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеТепловогоРасцепителя, Description = ElsLocalizationDictionary.НаличиеТепловогоРасцепителя, Category = ElsLocalizationDictionary.ТипыРасцепителей)]
        [DataOldAutomatFieldName("DbAutomatType")]
        public bool IsHeatR { get; set; }

        /// <summary>
        /// Electromagnetic release flag. It is one of the two inputs to IsKzGuard.
        /// </summary>
        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеЭлектромагнитногоРасцепителя, Description = ElsLocalizationDictionary.НаличиеЭлектромагнитногоРасцепителя, Category = ElsLocalizationDictionary.ТипыРасцепителей)]
        [DataOldAutomatFieldName("DbAutomatType")]
        public bool IsElMagR { get; set; }

        [PropertyOrder(303)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеЭлектронногоРасцепителя, Description = ElsLocalizationDictionary.НаличиеЭлектронногоРасцепителя, Category = ElsLocalizationDictionary.ТипыРасцепителей)]
        public bool IsElectronicR { get; set; }

        /// <summary>
        /// Differential release flag. Besides its own grid filter, it selects the label returned by
        /// FiderGadgetName.
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеДифференциальногоРасцепителя, Description = ElsLocalizationDictionary.НаличиеДифференциальногоРасцепителя, Category = ElsLocalizationDictionary.ТипыРасцепителей, DefaultValue = false)]
        public bool HasUzo
        {
            get { return _hasUzo; }
            set { SetCategoryChangedValue(ref _hasUzo, value); }
        }
       
        /// <summary>
        /// Backing field for the arc-fault release flag, which defaults to false like the
        /// attribute's DefaultValue.
        /// </summary>
        private bool _hasUzdp;
        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеРасцепителяОтДуговогоПробоя, Description = ElsLocalizationDictionary.НаличиеРасцепителяОтДуговогоПробоя, Category = ElsLocalizationDictionary.ТипыРасцепителей, DefaultValue = false)]
        public bool HasUzdp
        {
            get { return _hasUzdp; }
            set { SetCategoryChangedValue(ref _hasUzdp, value); }
        }

        /// <summary>
        /// Максимальная наибольшая коммутационная способность, с напряжением 380.
        /// Исходит от автоматического выключателя бета.
        /// </summary>
        [PropertyOrder(205)]
        [DynamicPropertyFilter(typeof(VoltageType380220))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Максимальная_коммутационная_способность_380В, Category = PlatformLocalizationDictionary.Основные_параметры)]
        public double MaxCommutation { get; set; }

        /// <summary>
        /// Переходное сопротивление контактных соединений (0-380,3-660).
        /// Исходит от автоматического выключателя бета.
        /// </summary>
        [PropertyOrder(206)]
        [DynamicPropertyFilter(typeof(VoltageType380220))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Динамическое_сопротивление_380, Category = PlatformLocalizationDictionary.Основные_параметры)]
        public double DynResistance { get; set; }

        /// <summary>
        /// Максимальная наибольшая коммутационная способность, с напряжением 660.
        /// </summary>
        [PropertyOrder(207)]
        [DynamicPropertyFilter(typeof(VoltageType660380))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Максимальная_коммутационная_способность_660В, Category = PlatformLocalizationDictionary.Основные_параметры)]
        public double MaxCommutation660 { get; set; }

        /// <summary>
        /// Переходное сопротивление контактных соединений напряжением 660.
        /// </summary>
        [PropertyOrder(208)]
        [DynamicPropertyFilter(typeof(VoltageType660380))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Динамическое_сопротивление_660, Category = PlatformLocalizationDictionary.Основные_параметры)]
        public double DynResistance660 { get; set; }
        
        /// <summary>
        /// Static, so one value is shared by every DbElAutomat instance. Only SetEmptyObject below
        /// can assign it, and each call replaces the previous reference.
        /// </summary>
        public static IDbObject EmptyObjRef
        {
            get; 
            private set;
        }

        /// <summary>
        /// Stores the given object in the shared static EmptyObjRef rather than in this instance,
        /// so the last caller's object wins for the whole type.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Returns DbName, so lists and debug views show the catalog name.
        /// </summary>
        public override string ToString()
        {
            return DbName;
        }
            
        /// <summary>
        /// Pole active resistance in the macromodel group. Reads never go below zero.
        /// </summary>
        [PropertyOrder(250)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.АктивноеСопротивлениеПолюсаR_МОм, Category = PlatformLocalizationDictionary.Макромодель)]
        public double ActiveResistance
        {
            // Clamps on read, not on write. Setting -2 leaves -2 in the field, yet the getter
            // returns 0. A NaN also reads back as 0, because NaN > 0 is false.
            get { return (_activeResistance > 0) ? _activeResistance : 0; }
            set { _activeResistance = value; }
        }

        /// <summary>
        /// Pole reactive resistance. It uses the same read-side clamp as ActiveResistance.
        /// </summary>
        [PropertyOrder(251)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.РеактивноеСопротивлениеПолюсаX_МОм, Category = PlatformLocalizationDictionary.Макромодель)]
        public double InductiveResistance
        {
            // Example: a stored value of 0.15 reads as 0.15, while a stored value of -0.1 or 0
            // reads as 0.
            get { return (_inductiveResistance > 0) ? _inductiveResistance : 0; }
            set { _inductiveResistance = value; }
        }
        /// <summary>
        /// Raw backing values, which may be negative. Always read them through the properties to
        /// get the clamped result.
        /// </summary>
        double _activeResistance;
        double _inductiveResistance;

        /// <summary>
        /// Номинальный ток.
        /// Исходит от автоматического выключателя бета.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Номинальный_ток, Name = "NominalCurrent", Category = PlatformLocalizationDictionary.Основные_параметры)]
        [EvosProperty(typeof(EvosAcEquipmentRatedCurrentPropertySetter), false)]
        public double NominalCur { get; set; } = 5;

        /// <summary>
        /// Номинальное напряжение (0-380,3-660)
        /// Исходит от автоматического выключателя бета.
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(EditorType = typeof(FlagedEnumEditor), Text = WireCommonLocalizationDictionary.Номинальное_напряжение_сети, Name = "VoltageType", Category = PlatformLocalizationDictionary.Основные_параметры, DefaultValue = RatedNetVoltageType.Voltage380220)]
        public RatedNetVoltageType VoltageType { get; set; } = RatedNetVoltageType.Voltage380220;

        /// <summary>
        /// Напряжение
        /// </summary>
        [EvosProperty(typeof(EvosAcEquipmentVoltagePropertySetter), false)]
        public double Voltage
        {
            get
            {
                // Recomputed on every read from DbPoleCount and VoltageType, with no setter. To
                // change the voltage, change one of those two inputs.
                return VoltageHelper.GetVoltage(DbPoleCount, VoltageType);
            }
        }

        /// <summary>
        /// Число полюсов
        /// </summary>
        private ElPoleCountEnum _poleCount = ElPoleCountEnum.PC_3P;
        /// <summary>
        /// Maps the pole count to a phase count. With the default pole count PC_3P the result is
        /// THREE.
        /// </summary>
        public PhaseCountEnum PhaseCount
        {
            get
            {
                // Reads the public DbPoleCount property, so the mapping follows whatever value
                // that property returns.
                switch (DbPoleCount)
                {
                    // The single-phase group holds PC_1P, PC_1PN and PC_2P, which each return ONE
                    // through separate cases.
                    case ElPoleCountEnum.PC_1P:
                        return PhaseCountEnum.ONE;
                    case ElPoleCountEnum.PC_1PN:
                        return PhaseCountEnum.ONE;
                    case ElPoleCountEnum.PC_2P:
                        return PhaseCountEnum.ONE;
                    // PC_3P, PC_3PN and PC_4P fall through together to THREE.
                    case ElPoleCountEnum.PC_3P:
                    case ElPoleCountEnum.PC_3PN:
                    case ElPoleCountEnum.PC_4P:
                        return PhaseCountEnum.THREE;
                    // Any pole-count value not listed above, for example a new enum member, is
                    // treated as single-phase.
                    default:
                        return PhaseCountEnum.ONE;
                }
            }
        }

        /// <summary>
        /// Persisted under the name "DbPoleCountEnum" with a default of PC_3P. This value feeds
        /// PhaseCount, Voltage and Category.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.PoleCount, Name = "DbPoleCountEnum", Category = PlatformLocalizationDictionary.Основные_параметры, DefaultValue = ElPoleCountEnum.PC_3P, Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел)]
        [EvosProperty(typeof(EvosElPoleCountEnumPropertySetter), false)]
        public ElPoleCountEnum DbPoleCount
        {
            get
            {
                return _poleCount;
            }
            set
            {
                // Goes through SetCategoryChangedValue because the pole count is formatted into
                // the Category string.
                SetCategoryChangedValue(ref _poleCount, value);
            }
        }

        //КАТЕГОРИЯ: РАСЦЕПИТЕЛЬ В ЗОНЕ ПЕРЕГРУЗКИ

        /// <summary>
        /// Токи уставок теплового расцепителя.
        /// </summary>
        [PropertyOrder(310)]
        [DynamicPropertyFilter(typeof(DbElAutomatIsHeatGuard))]
        [DataOldPrimitiveTableFieldName("CurScale", "CurrentScale", "Scale")]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТокиУставкиРасцепителяВЗонеПерегрузкиIr_А, Category = ElsLocalizationDictionary.РасцепительВЗонеПерегрузки, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        [DataOldCommutationDataField("CommutationData")]
        [DataOldCommutationDataFakeField("ChoiceType")]
        public string CurrentScale { get; set; }

        /// <summary>
        /// Время срабатывания TR.
        /// </summary>
        [PropertyOrder(311)]
        [DynamicPropertyFilter(typeof(DbElAutomatIsElectronicR))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ВремяСрабатыванияВЗонеПерегрузкиTr_C, Category = ElsLocalizationDictionary.РасцепительВЗонеПерегрузки, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string TimeReleaseIr { get; set; }

        /// <summary>
        /// Кратность тока для времени TR.
        /// </summary>
        [PropertyOrder(312)]
        [DynamicPropertyFilter(typeof(DbElAutomatIsElectronicR))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КратностьТокаДляВремениTr_О_е_, Category = ElsLocalizationDictionary.РасцепительВЗонеПерегрузки, TypeConverter = typeof(DbCurrentFieldValueListConverter<double>))]
        public double TimeOeReleaseIr { get; set; }

        /// <summary>
        /// Hidden read-only flag that is true when either a thermal or an electronic release is
        /// present. An electronic release on its own is therefore enough for it to be true.
        /// </summary>
        [DataFieldPrimitive(ReadOnly = true, Visible = false)]
        public bool IsHeatGuard => IsHeatR || IsElectronicR;

        //КАТЕГОРИЯ: РАСЦЕПИТЕЛЬ В ЗОНЕ КЗ

        /// <summary>
        /// Способ задания токов расцепителя
        /// </summary>
        [PropertyOrder(320)]
        [DynamicPropertyFilter(typeof(AutomatIsKzGuard))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.СпособЗаданияУставкиРасцепителя, Name = "CurrentChoice", Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ, DefaultValue = ElsEnums.ElCurrentChoiseEnum.BY_MULTIPLICITY)]
        public ElsEnums.ElCurrentChoiseEnum CurrentChoice { get; set; }

        /// <summary>
        /// Кратности уставок расцепителя Km.
        /// </summary>
        [PropertyOrder(321)]
        [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByMultiplicity))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КратностиУставкиРасцепителяКm_О_е, Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ, Name = "MultiplScale", TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        [DataOldPrimitiveTableFieldName("MultiplicityScale", "MultiplicityScale", "Scale")]
        public string MultiplicityScale { get; set; }

        /// <summary>
        /// Токи уставок расцепителя Im.
        /// </summary>
        [PropertyOrder(322)]
        [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByCurrent))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТокиУставкиРасцепителяIm_А, Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ, Name = "CurrReleaseScale", TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        [DataOldPrimitiveTableFieldName("CurrentReleaseScale", "CurrentReleaseScale", "Scale")]
        public string CurrentReleaseScale { get; set; }

        /// <summary>
        /// Тип характеристики срабатывания.
        /// Исходит от автоматического выключателя бета.
        /// </summary>
        [PropertyOrder(323)]
        [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByCurve))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТипХарактеристикиСрабатыванияРасцепителяTm, Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ, DefaultValue = "A")]
        [DataOldAutomatTypeFieldName("AutomatReleaseType")]
        public string AutomatCharReleaseType { get; set; }

        /// <summary>
        /// Кратность нижней границы.
        /// </summary>
        [PropertyOrder(324)]
        [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByCurve))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КратностьНижнейГраницы_о_е_, Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ, DefaultValue = 1)]
        public double AutomatReleaseMinCoef
        {
            // Floors the coefficient at 1 on read. The raw field defaults to 0 and so reads as 1,
            // which matches DefaultValue = 1. A stored 0.5 also reads as 1.
            get 
            {
                if (_automatReleaseMinCoef < 1)
                    return 1;
                return _automatReleaseMinCoef;
            }

            set
            {
                _automatReleaseMinCoef = value;
            }
        }

        /// <summary>
        /// Raw lower-bound value. It is not clamped, because the floor is applied only in the
        /// getter.
        /// </summary>
        double _automatReleaseMinCoef;

        /// <summary>
        /// Кратность верхней границы.
        /// </summary>
        [PropertyOrder(325)]
        [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByCurve))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КратностьВерхнейГраницы_о_е_, Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ, DefaultValue = 1)]
        public double AutomatReleaseMaxCoef
        {
            get
            {
                // Compares against the floored AutomatReleaseMinCoef property, not the raw field,
                // so the maximum can never read below the minimum. Example: with a stored minimum
                // of 3 and a stored maximum of 2, the maximum reads 3. With both stored at 0, both
                // read 1.
                if (_automatReleaseMaxCoef < AutomatReleaseMinCoef)
                    return AutomatReleaseMinCoef;
                return _automatReleaseMaxCoef;
            }

            set
            {
                _automatReleaseMaxCoef = value;
            }
        }

        /// <summary>
        /// Raw upper-bound value. The relation to the minimum is enforced only when it is read.
        /// </summary>
        double _automatReleaseMaxCoef;

        /// <summary>
        /// Коэффициент гарантированного несрабатывания.
        /// </summary>
        [PropertyOrder(326)]
        [DynamicPropertyFilter(typeof(AutomatIsKzGuardAndCurrentChoiceIsByMultiplicityOrByCurrent))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоэффициентГарантированногоНесрабатывания_О_е_, Name = "MinSensivity", Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ, DefaultValue = 0.8)]
        public double MinSensivity
        {
            get
            {
                return _minSensivity;
            }

            // Stores the incoming value first, then overwrites it when the value is out of range.
            // The checks test the argument, not the field.
            set
            {
                _minSensivity = value;
                // An out-of-range value is replaced by 1, not clamped to the nearest bound. For
                // example, 0.8 stays 0.8, while 0 becomes 1, -0.5 becomes 1 and 1.5 becomes 1.
                if (value <= 0)
                    _minSensivity = 1;
                if (value > 1)
                    _minSensivity = 1;
            }
        }

        /// <summary>
        /// The initializer bypasses the setter, and its value of 0.8 matches the attribute's
        /// DefaultValue.
        /// </summary>
        double _minSensivity = 0.8;

        /// <summary>
        /// Коэффициент гарантированного срабатывания.
        /// </summary>
        [PropertyOrder(327)]
        [DynamicPropertyFilter(typeof(AutomatIsKzGuardAndCurrentChoiceIsByMultiplicityOrByCurrent))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоэффициентГарантированногоСрабатывания_О_е_, Name = "MaxSensivity", Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ, DefaultValue = 1.2)]
        public double MaxSensivity
        {
            get
            {
                return _maxSensivity;
            }

            set
            {
                _maxSensivity = value;
                // Only a lower limit is applied. For example, 0.9 becomes 1 and 1.5 stays 1.5, so
                // the stored value is always at least 1.
                if (value < 1)
                    _maxSensivity = 1;
            }
        }

        /// <summary>
        /// Initial value of 1.2, which matches the attribute's DefaultValue. Being an initializer,
        /// it does not pass through the setter's check.
        /// </summary>
        double _maxSensivity = 1.2;

        /// <summary>
        /// Время срабатывания.
        /// </summary>
        [PropertyOrder(328)]
        [DynamicPropertyFilter(typeof(AutomatIsKzGuard))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ВремяСрабатыванияРасцепителяВЗонеКЗTm_С, Name = "UnlinkTimeScale", Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        [DataOldAutomatUnlinkTimeFieldName("UnlinkTime")]
        public string UnlinkTimeScale { get; set; }

        /// <summary>
        /// Hidden read-only flag that is true when an electromagnetic or an electronic release is
        /// present. Like IsHeatGuard, it is true with an electronic release alone.
        /// </summary>
        [DataFieldPrimitive(ReadOnly = true, Visible = false)]
        public bool IsKzGuard => IsElMagR || IsElectronicR;

        /// <summary>
        /// Наличие кратности тока для времени Tm.
        /// </summary>
        [PropertyOrder(330)]
        [DynamicPropertyFilter(typeof(DbElAutomatIsElectronicR))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеКратностиТокаДляВремениTm_дляФункцииI2t_, Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ)]
        public bool IsMultiplicityOfCurrentForTmTime { get; set; }
        
        /// <summary>
        /// Кратность тока Tm
        /// </summary>
        [PropertyOrder(331)]
        [DynamicPropertyFilter(typeof(DbElAutomatIsElectronicRAndIsMultiplicityOfCurrentForTmTime))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КратностьТокаДляВремениTm_дляФункцииI2t__О_е_, Name = "MultiplicityOfCurrentForTmTime", Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ)]
        public double MultiplicityOfCurrentForTmTime { get; set; }
        
        /// <summary>
        /// Способ задания тока расцепителя
        /// </summary>
        [PropertyOrder(320)]
        [DynamicPropertyFilter(typeof(DbElAutomatIsElectronicR))]
        [DataFieldPrimitive(Name = "KzInstantCurrentChoice", Text = ElsLocalizationDictionary.СпособЗаданияУставкиМгновенногоРасцепителя, Category = ElsLocalizationDictionary.РасцепительМгновенныйВЗонеКЗ, DefaultValue = ElsEnums.ElInstantKzCurrentChoiseEnum.BY_MULTIPLICITY)]
        public ElInstantKzCurrentChoiseEnum InstantCurrentChoice { get; set; }

        /// <summary>
        /// Кратности уставок расцепителя Ki.
        /// </summary>
        [PropertyOrder(321)]
        [DynamicPropertyFilter(typeof(DbElAutomatIsElectronicAndInstantCurrentChoiceIsMultiplicity))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КратностиУставкиМгновенногоРасцепителяKi_О_е_, Category = ElsLocalizationDictionary.РасцепительМгновенныйВЗонеКЗ, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string KzKiScale { get; set; }

        /// <summary>
        /// Токи уставок расцепителя Ii.
        /// </summary>
        [PropertyOrder(322)]
        [DynamicPropertyFilter(typeof(DbElAutomatIsElectronicRAndInstantCurrentChoiseIsByCurrent))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТокиУставкиМгновенногоРасцепителяIi_О_е_, Category = ElsLocalizationDictionary.РасцепительМгновенныйВЗонеКЗ, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string KzIiScale { get; set; }

        /// <summary>
        /// Время срабатывания.
        /// </summary>
        [PropertyOrder(323)]
        [DynamicPropertyFilter(typeof(DbElAutomatIsElectronicR))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ВремяСрабатыванияМгновенногоРасцепителяTi_С, Category = ElsLocalizationDictionary.РасцепительМгновенныйВЗонеКЗ, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string UnlinkTimeElectronicScale { get; set; }

        /// <summary>
        /// Токи уставок дифференциального расцепителя.
        /// </summary>
        [DynamicPropertyFilter(typeof(DbElAutomatHasUzo))]
        [PropertyOrder(332)]
        [DataOldPrimitiveTableFieldName("CurrentUzo", "CurrentScaleUzo", "Scale")]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТокиУставокI__МА, Category = ElsLocalizationDictionary.РасцепительДифференциальный, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string CurrentScaleUzo { get; set; }

        //КАТЕГОРИЯ: ВНЕШНИЕ УСЛОВИЯ

        /// <summary>
        /// Степень защиты от пыле и влагопроникновения
        /// </summary>
        [PropertyOrder(399)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.Степень_защиты_IP, Category = PlatformLocalizationDictionary.Условия_работы, HasResetMenuItem = true, Name = "SafeDegree")]
        public override SafeDegree DbSafeDegree { get; set; }

        /// <summary>
        /// Исполнение климат для внешних условий
        /// </summary>
        [PropertyOrder(403)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.Исполнение_климат, Category = PlatformLocalizationDictionary.Условия_работы, HasResetMenuItem = true, Name = "Climate")]
        public override ClimateTable DbClimate { get; set; }

        /// <summary>
        /// Contact embodiment. It shares order 403 with DbClimate within the operating-conditions
        /// group.
        /// </summary>
        [PropertyOrder(403)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Embodiment, Category = PlatformLocalizationDictionary.Условия_работы, DefaultValue = ElsEnums.AutomatContactType.STATIC)]
        public AutomatContactType ContactType { get; set; }

        [PropertyOrder(405)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Макс_СечениеПроводника_Мм_2, Category = PlatformLocalizationDictionary.Условия_работы)]
        [EvosProperty(typeof(EvosMaxCordSPropertySetter), false)]
        public double MaxCordS { get; set; }

        //КАТЕГОРИЯ: ГЕОМЕТРИЯ

        /// <summary>
        /// Высота прибора отмеренная по основанию корпуса.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.Геометрия, Name = "Height")]
        public override double DbHeight { get; set; }

        /// <summary>
        /// Ширина прибора отмеренная по основанию корпуса.
        /// </summary>
        [PropertyOrder(501)]
        [DataOldPrimitiveTableFieldName("PrevWidth", "DbWidth", "Width")]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина, Category = PlatformLocalizationDictionary.Геометрия, Name = "Width")]
        public override double DbWidth { get; set; }

        /// <summary>
        /// Глубина прибора отмеренная по основанию корпуса.
        /// </summary>
        [PropertyOrder(502)]
        [DataOldPrimitiveTableFieldName("PrevDepth", "Depth", "DbDepth")]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Глубина, Category = PlatformLocalizationDictionary.Геометрия, Name = "Depth")]
        public override double DbDepth { get; set; }

        /// <summary>
        /// Modular-design flag. The module count below is tied to it through the DbIsModule filter
        /// type.
        /// </summary>
        [PropertyOrder(603)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Модульный, Category = PlatformLocalizationDictionary.Геометрия)]
        public bool DbIsModule { get; set; }

        /// <summary>
        /// Number of 18 mm modules. The filter type is fully qualified because the name DbIsModule
        /// also belongs to this class's own property.
        /// </summary>
        [PropertyOrder(604)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbIsModule))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоличествоМодулей18мм_Шт, Category = PlatformLocalizationDictionary.Геометрия)]
        public double DbModuleCount { get; set; }

        /// <summary>
        /// Composite category that is derived on every read and never stored.
        /// </summary>
        public override string Category
        {
            get
            {
                // Combines four parts in order: Purpose, DbSeries, a localized scheme label
                // formatted with the pole count's string value, and UserCategory. Changing any of
                // these inputs changes the result.
                return StringUtils.CombineCategory(Purpose, DbSeries, String.Format(ElsLocalizationDictionary.Схема__0_.GetLocalizedString(), EnumManager.GetStringValue(typeof(ElsEnums.ElPoleCountEnum), DbPoleCount)), UserCategory);
            }
            // Assignments are ignored, so the value always comes from the getter.
            set { }
        }
        
        /// <summary>
        /// Short display name. It prefers NameNcu and otherwise uses DbName.
        /// </summary>
        public string GetShortName()
        {
            // Both null and an empty string count as missing, so DbName is returned in either
            // case.
            if (string.IsNullOrEmpty(NameNcu))
                return DbName;
            return NameNcu;
        }
        
        /// <summary>
        /// Returns a fixed localized abbreviation that does not depend on any field of this
        /// instance.
        /// </summary>
        public string GetDefaultShortName()
        {
            return ElsLocalizationDictionary.Авт_.GetLocalizedString();
        }
        
        /// <summary>
        /// Starts as an empty string, so GetShortName falls back to DbName until a name is set.
        /// </summary>
        private string _nameNcu = string.Empty;
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаименованиеВСоставеНКУ, Name = "NameNcu", Category = PlatformLocalizationDictionary.Общие)]
        public string NameNcu
        {
            get { return _nameNcu; }
            // Writes the field directly rather than through SetCategoryChangedValue. NameNcu is
            // not an input to Category.
            set
            {
                _nameNcu = value;
                // Raises the change notification under the property name "Text", not "NameNcu".
                // Listeners that watch "Text" refresh when the in-assembly name changes.
                InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }

        
        /// <summary>
        /// Uses the same fallback as GetShortName, exposed as a read-only property that carries a
        /// SpecField attribute.
        /// </summary>
        [SpecField(Text = "NameNcu/(DbName if NameNcu empty)", Category = PlatformLocalizationDictionary.Общие)]
        public string NameNcu_OR_DbName
        {
            get { return string.IsNullOrEmpty(NameNcu) ? DbName : NameNcu; }
        }

        /// <summary>
        /// Label for this device as a feeder gadget. It depends only on HasUzo.
        /// </summary>
        public string FiderGadgetName
        {
            get
            {
                // When HasUzo is true, returns the differential circuit breaker label. Otherwise
                // returns the plain automatic circuit breaker label.
                return HasUzo
                    ? ElsLocalizationDictionary.ДифференциальныйАвтомат.GetLocalizedString()
                    : ElsLocalizationDictionary.АвтоматическийВыключатель.GetLocalizedString();
            }
        }

        /// <summary>
        /// Explicit interface implementation. It returns null when DbImageRef is null, and
        /// otherwise returns whatever image that reference holds.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        /// <summary>
        /// Change notification for the property-grid image, raised through
        /// OnPropertyGridImageChanged.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Public raiser, so code outside the class can announce that the grid image has changed.
        /// </summary>
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // The null-conditional invoke makes a call with no subscribers a no-op, and this
            // instance is passed as the sender.
            PropertyGridImageChanged?.Invoke(this, e);
        }
    }
}
