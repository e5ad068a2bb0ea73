using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Способ установки щита
    /// </summary>
    [EnumAttribute(InstBoxEnum.INST_MOUNTED, ElsLocalizationDictionary.Навесной,
        InstBoxEnum.INST_FLOOR, ElsLocalizationDictionary.Напольный,
        InstBoxEnum.INST_FLUSH, ElsLocalizationDictionary.Утопленный)]
    public enum InstBoxEnum
    {
        /// <summary>
        /// Навесной
        /// </summary>
        INST_MOUNTED,

        /// <summary>
        /// Напольный
        /// </summary>
        INST_FLOOR,

        /// <summary>
        /// Утопленный (встраивается в стену)
        /// </summary>
        INST_FLUSH,

        /// <summary>
        /// Утопленный щит с выступающей наружу частью: то же, что INST_FLUSH (наружные размеры
        /// DbOut* и глубина DbFlushedDepth есть только у него)
        /// </summary>
        OutBox = INST_FLUSH
    }
}
