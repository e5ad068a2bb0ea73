/*
 * Lighting calculation modes; only BY_TYPE and BY_LIGHTING carry labels in the attribute.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    [EnumAttribute(new object[]
    {
        ElLumLtCalcMode.BY_TYPE, WireCommonLocalizationDictionary.ByType,
        ElLumLtCalcMode.BY_LIGHTING, WireCommonLocalizationDictionary.ByLighting
    })]
    public enum ElLumLtCalcMode
    {
        // BY_TYPE is 0, the default; Standard and ElLtByLightingSelectionTab have no label.
        BY_TYPE = 0,
        BY_LIGHTING = 1,

        // Members the callers name beyond the ones above.
        Standard = 2,
        ElLtByLightingSelectionTab = 3
    }
}
