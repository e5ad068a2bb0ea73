/*
 * Describes a meter catalog record on top of DbElControlMeasureDevice, adding its type, how it is
 * connected, and the electrical ratings. DbInom and DbVoltage carry the InstallTypeDirectIntoLine
 * filter and DbSecondaryInom the InstallTypeThroughTransformator filter, so their relevance is
 * tied to InstallType, yet all three values stay stored whatever InstallType holds.
 * GetDefaultShortName and FiderGadgetName supply localized captions on each call, and the static
 * EmptyObjRef is shared by all instances.
 */
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Счетчик
    /// </summary>
    [DataType(Name = "ElCounter", Text = Kit.Localization.KitLocalizationDictionary.Счетчики,
        Category = ElsLocalizationDictionary.ПриборыКонтроляИУчета)]
    public sealed class DbElCounter : DbElControlMeasureDevice, IInstallTypeProvider
    {
        #region Static members

        /// <summary>
        /// Пустой объект
        /// </summary>
        public new static IDbObject EmptyObjRef
        {
            // Declared new and static, hiding the base member; all DbElCounter instances share
            // this one slot, separate from the EmptyObjRef of other types.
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
            // Overwrites the shared static, so the latest call from any instance is what
            // EmptyObjRef returns.
            EmptyObjRef = emptyObject;
        }
        #endregion

        /// <summary>
        /// Тип счетчика
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТипСчетчика, Category = PlatformLocalizationDictionary.DataBase, DefaultValue = ElsEnums.ElCounterType.ACTIVE_ENERGY_COUNTER)]
        public ElsEnums.ElCounterType CounterType
        {
            // The attribute's DefaultValue does not initialise the property; a new instance holds
            // the enum's default value until assigned.
            get;
            set;
        }

        /// <summary>
        /// Способ включения
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.СпособВключения, Category = PlatformLocalizationDictionary.DataBase, DefaultValue = ElsEnums.ElControlMeasureDeviceInstallType.DIRECT_INTO_LINE)]
        public ElsEnums.ElControlMeasureDeviceInstallType InstallType
        {
            // The DynamicPropertyFilter types on the rating properties below are named after two
            // of this enum's values, DIRECT_INTO_LINE and a through-transformer case.
            get;
            set;
        }

        /// <summary>
        /// Номинальный ток счетчика
        /// </summary>
        [PropertyOrder(204)]
        [DynamicPropertyFilter(typeof(InstallTypeDirectIntoLine))]
        [DataFieldPrimitive(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.DbInomA,
            Name     = "DbInom",
            Category = PlatformLocalizationDictionary.DataBase)]
        public double DbInom
        {
            // No initialiser, so 0 until set; the value is kept even when InstallType does not
            // match its filter.
            get;

            set;
        }

        /// <summary>
        /// Номинальный ток вторичной обмотки ТТ
        /// </summary>
        [PropertyOrder(205)]
        [DynamicPropertyFilter(typeof(InstallTypeThroughTransformator))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НоминальныйТокВторичнойОбмоткиТТ_А,
            Name     = "DbSecondaryInom",
            Category = PlatformLocalizationDictionary.DataBase)]
        public double DbSecondaryInom
        {
            // Independent of DbInom: changing InstallType neither copies nor clears either value.
            get;
            set;
        }

        /// <summary>
        /// Возвращает краткое наименование
        /// </summary>
        /// <returns>
        /// Краткое наименование
        /// </returns>
        public override string GetDefaultShortName()
        {
            // Looked up on each call rather than stored on the record.
            return ElsLocalizationDictionary.Сч_.GetLocalizedString<ElsLocalizationDictionary>();
        }

        /// <summary>
        /// Наименование устройства на Фидере
        /// </summary>
        public override string FiderGadgetName
        {
            get
            {
               // Uses the Kit dictionary type for both the key and the lookup, unlike the short
               // name, which comes from ElsLocalizationDictionary.
               return Kit.Localization.KitLocalizationDictionary.Гаджет.GetLocalizedString<Kit.Localization.KitLocalizationDictionary>();
            }
        }

        /// <summary>
        /// Напряжение
        /// </summary>
        [PropertyOrder(203)]
        [DynamicPropertyFilter(typeof(InstallTypeDirectIntoLine))]
        [DataFieldPrimitive(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.DbVoltageV, Name = "DbVoltage", Category = PlatformLocalizationDictionary.DataBase)]
        public double DbVoltage { get; set; } = 220d;
    }
}
