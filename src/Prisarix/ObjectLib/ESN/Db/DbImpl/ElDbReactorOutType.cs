using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Тип выводов резистора реактора
    /// </summary>
    [EnumAttribute(ElDbReactorOutType.SINGLE, ElsLocalizationDictionary.Одинарный,
        ElDbReactorOutType.DOUBLE, ElsLocalizationDictionary.Двойной)]
    public enum ElDbReactorOutType
    {
        /// <summary>
        /// Одинарный
        /// </summary>
        SINGLE = 0x00,

        /// <summary>
        /// Двойной
        /// </summary>
        DOUBLE = 0x01
    }
}
