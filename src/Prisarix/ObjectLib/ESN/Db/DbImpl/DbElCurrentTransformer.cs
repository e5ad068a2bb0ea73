/*
 * Describes a current transformer catalog record on top of DbElControlMeasureDevice: primary
 * voltage, primary and secondary rated currents, and two resistances placed in the calculation
 * category. The secondary current lives in the property DbInom, stored under the field name
 * DbSecondaryInom, while the primary current has its own property DbPrimaryInom. Captions come
 * from localized lookups on each call, and EmptyObjRef is a static shared by all instances.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Трансформатор тока
    /// </summary>
    [DataType(Name = "ElCurrentTransformer", Text = ElsLocalizationDictionary.ТрансформаторыТока, Category = ElsLocalizationDictionary.ПриборыКонтроляИУчета)]
    public sealed class DbElCurrentTransformer : DbElControlMeasureDevice
    {
        #region Static members

        /// <summary>
        /// Пустой объект
        /// </summary>
        public new static IDbObject EmptyObjRef
        {
            // Hides the base member with new; one slot for the whole type, changed only through
            // SetEmptyObject.
            get;
            private set;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Устанавливает пустой объект
        /// </summary>
        /// <param name="emptyObject">
        /// Пустой объект
        /// </param>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Writes the static, so the last call on any instance sets it for every reader.
            EmptyObjRef = emptyObject;
        }
        #endregion

        /// <summary>
        /// Напряжение первичной обмотки
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.DbVoltageV, Name = "DbVoltage", Category = Prisarix.PlatformLocalizationDictionary.DataBase)]
        public double DbVoltage { get; set; } = 220f;

        /// <summary>
        /// Номинальный ток первичной обмотки
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НоминальныйТокПервичнойОбмоткиТТ_А,
            Name     = "DbPrimaryInom",
            Category = Prisarix.PlatformLocalizationDictionary.DataBase)]
        public double DbPrimaryInom
        {
            // No initialiser, unlike DbVoltage, which starts at 220 (a float literal that converts
            // to double exactly), so this is 0 until set.
            get;
            set;
        }

        /// <summary>
        /// Номинальный ток вторичной обмотки
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НоминальныйТокВторичнойОбмоткиТТ_А,
            Name     = "DbSecondaryInom",
            Category = Prisarix.PlatformLocalizationDictionary.DataBase)]
        public double DbInom
        {
            // Although named DbInom, this holds the secondary current: code that reads DbInom on
            // this type gets the secondary value, and the primary one is available only from
            // DbPrimaryInom.
            get;
            set;
        }

        /// <summary>
        /// Активное сопротивление
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.АктивноеСопротивление_МОм, Name = "ActiveResistance", Category = PlatformLocalizationDictionary.Расчёт)]
        public double ActiveResistance
        {
            // The = 0 initialiser matches the default of double, so a new record starts at zero
            // resistance either way; the same holds for InductiveResistance.
            get;
            set;
        } = 0;

        /// <summary>
        /// Индуктивное сопротивление
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ИндуктивноеСопротивление_МОм, Name = "InductiveResistance",
            Category = PlatformLocalizationDictionary.Расчёт)]
        public double InductiveResistance
        {
            get;
            set;
        } = 0;

        /// <summary>
        /// Возвращает краткое наименование
        /// </summary>
        /// <returns>
        /// Краткое наименование
        /// </returns>
        public override string GetDefaultShortName()
        {
            // Looked up on each call rather than stored on the record.
            return ElsLocalizationDictionary.Трансф_Тока.GetLocalizedString<ElsLocalizationDictionary>();
        }

        /// <summary>
        /// Наименование Элемента на Фидере
        /// </summary>
        public override string FiderGadgetName
        {
            get
            {
                // Uses a different dictionary key from GetDefaultShortName, so the FiderGadgetName
                // caption and the short name can differ.
                return ElsLocalizationDictionary.ТрансформаторТока.GetLocalizedString<ElsLocalizationDictionary>();
            }
        }
    }
}
