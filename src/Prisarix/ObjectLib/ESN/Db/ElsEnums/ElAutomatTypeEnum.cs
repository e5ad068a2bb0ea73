using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы автоматов
    /// </summary>
    [EnumAttribute(ElAutomatTypeEnum.RT_RE, ElsLocalizationDictionary.РТ_РЭ,
        ElAutomatTypeEnum.RT, ElsLocalizationDictionary.РТ, ElAutomatTypeEnum.RE, ElsLocalizationDictionary.РЭ)]
    public enum ElAutomatTypeEnum
    {
        /// <summary>
        /// РТ/РЭ
        /// </summary>
        RT_RE,
        /// <summary>
        /// РТ
        /// </summary>
        RT,
        /// <summary>
        /// РЭ
        /// </summary>
        RE
    }
}
