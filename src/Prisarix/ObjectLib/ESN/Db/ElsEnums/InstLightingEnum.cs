using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Способ установки светильника. Графика по умолчанию подбирается с учётом способа установки.
    /// </summary>
    [EnumAttribute(InstLightingEnum.INST_CEILING, ElsLocalizationDictionary.Потолочный,
        InstLightingEnum.INST_BUILD_IN, ElsLocalizationDictionary.Встраиваемый,
        InstLightingEnum.INST_WALL, ElsLocalizationDictionary.Настенный)]
    public enum InstLightingEnum
    {
        /// <summary>
        /// Потолочный
        /// </summary>
        INST_CEILING,

        /// <summary>
        /// Встраиваемый
        /// </summary>
        INST_BUILD_IN,

        /// <summary>
        /// Настенный
        /// </summary>
        INST_WALL
    }
}
