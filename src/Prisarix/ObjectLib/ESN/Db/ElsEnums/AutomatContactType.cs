using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Исполнение автомата (стационарное/выдвижное)
    /// </summary>
    [EnumAttribute(AutomatContactType.STATIC, ElsLocalizationDictionary.Стационарный,
        AutomatContactType.MOBILE, ElsLocalizationDictionary.Выдвижной)]
    public enum AutomatContactType
    {
        /// <summary>
        /// Стационарный
        /// </summary>
        STATIC,

        /// <summary>
        /// Выдвижной
        /// </summary>
        MOBILE,

        // Members the callers name beyond the ones above.
        Aac,
        Alc,
        NONE
    }
}
