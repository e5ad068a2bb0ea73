using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Ввод кабеля в щит
    /// </summary>
    [EnumAttribute(ElCableLeadEnum.LEAD_UP, ElsLocalizationDictionary.Cверху,
        ElCableLeadEnum.LEAD_DOWN, ElsLocalizationDictionary.Cнизу)]
    public enum ElCableLeadEnum
    {
        /// <summary>
        /// Кабель вводится сверху
        /// </summary>
        LEAD_UP,

        /// <summary>
        /// Кабель вводится снизу
        /// </summary>
        LEAD_DOWN
    }
}
