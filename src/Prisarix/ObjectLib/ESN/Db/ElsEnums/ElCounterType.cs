using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Тип счётчика электроэнергии
    /// </summary>
    [EnumAttribute(ElCounterType.ACTIVE_ENERGY_COUNTER, ElsLocalizationDictionary.СчетчикАктивнойЭнергии)]
    public enum ElCounterType
    {
        /// <summary>
        /// Счетчик активной энергии
        /// </summary>
        ACTIVE_ENERGY_COUNTER,

        /// <summary>
        /// Счетчик реактивной энергии
        /// </summary>
        Reactive,

        /// <summary>
        /// Счетчик активной энергии (то же, что ACTIVE_ENERGY_COUNTER; так его называет схема D1)
        /// </summary>
        Active = ACTIVE_ENERGY_COUNTER,

        // Members the callers name beyond the ones above.
        Inactive = 2
    }
}
