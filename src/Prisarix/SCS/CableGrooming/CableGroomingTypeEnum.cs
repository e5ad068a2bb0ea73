/*
 * Names three cable bundle layouts, each tagged by EnumValue with a
 * WireCommonLocalizationDictionary entry; implicit values run 0 to 2, so reordering changes their
 * numbers.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS.CableGrooming
{
    public enum CableGroomingTypeEnum
    {
        [EnumValue(WireCommonLocalizationDictionary.OneLayerBundle)]
        SINGLE_LAYER_SAME_DIAMETER,
        [EnumValue(WireCommonLocalizationDictionary.OneLayerFreeBundle)]
        SINGLE_LAYER_WITHOUT_SPACE,
        [EnumValue(WireCommonLocalizationDictionary.MultiLayerBundle)]
        MULTI_LAYER
    }
}
