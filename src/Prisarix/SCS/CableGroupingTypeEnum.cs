/*
 * Says whether cables are grouped, either not at all or by shell. The Enum attribute pairs each
 * member with its display text, and NOT_GROUPING is 0, the default.
 */
using Prisarix.Kit.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

[Enum(new object[]
{
    CableGroupingTypeEnum.NOT_GROUPING, KitLocalizationDictionary.No,
    CableGroupingTypeEnum.GROUP_BY_SHELL, WireCommonLocalizationDictionary.GroupByShell
})]
public enum CableGroupingTypeEnum
{
    NOT_GROUPING,
    GROUP_BY_SHELL
}
