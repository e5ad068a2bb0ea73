/*
 * Lists the two bases a level can be measured from, floor or absolute, each labelled by an
 * EnumValue localization key.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

public enum LevelBaseType
{
    [EnumValue(WireCommonLocalizationDictionary.FloorLevel)]
    FloorLevel,

    [EnumValue(WireCommonLocalizationDictionary.AbsoluteLevel)]
    AbsoluteLevel
}
