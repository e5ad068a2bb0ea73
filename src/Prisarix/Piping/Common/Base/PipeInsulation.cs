/*
 * Lists the three insulation states a pipeline can have; the EnumAttribute pairs each member with
 * its localized display text.
 */
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;

namespace Prisarix.Piping.Common.Base
{
    /// <summary>
    /// Изоляция трубопровода
    /// </summary>
    [EnumAttribute(
        PipeInsulation.None, PipingCommonLocalizationDictionary.НеИзолирован,
        PipeInsulation.Insulated, PipingCommonLocalizationDictionary.Изолирован,
        PipeInsulation.StructureInsulated, PipingCommonLocalizationDictionary.СтруктурнаяИзоляция)]
    public enum PipeInsulation
    {
        /// <summary>
        /// Zero, so an unset value reads as not insulated.
        /// </summary>
        None,
        Insulated,
        StructureInsulated
    }
}
