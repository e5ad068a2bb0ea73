/*
 * Where a horizontal size label sits: none, top, bottom, footplate or footplate back. EnumValue
 * gives each member a localized name; top and bottom take theirs from the CAE project dictionary,
 * and NONE is 0, the default.
 */
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

public enum HorizontalSizePositionType
{
    [EnumValue(PlatformLocalizationDictionary.None)]
    NONE,
    [EnumValue(CaeProjectLocalizationDictionary.Top)]
    TOP,
    [EnumValue(CaeProjectLocalizationDictionary.Bottom)]
    BOTTOM,
    [EnumValue(WireCommonLocalizationDictionary.Footplate)]
    FOOTPLATE,
    [EnumValue(WireCommonLocalizationDictionary.FootplateBack)]
    FOOTPLATE_BACK
}
