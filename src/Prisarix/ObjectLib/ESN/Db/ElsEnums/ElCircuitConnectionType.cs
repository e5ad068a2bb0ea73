using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Тип подключения с силовой цепи
    /// </summary>
    [EnumAttribute(ElCircuitConnectionType.SERIAL, ElsLocalizationDictionary.Последовательное,
        ElCircuitConnectionType.PARALLEL, ElsLocalizationDictionary.Параллельное)]
    public enum ElCircuitConnectionType
    {
        /// <summary>
        /// Последовательное
        /// </summary>
        SERIAL,

        /// <summary>
        /// Параллельное
        /// </summary>
        PARALLEL
    }
}
