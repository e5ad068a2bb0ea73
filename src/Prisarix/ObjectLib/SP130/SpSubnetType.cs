/*
 * Lists the three subnet kinds, and the EnumAttribute pairs each member with a
 * Sp130LocalizationDictionary entry for its display text.
 */
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SP130;

[EnumAttribute(
    SpSubnetType.BUILDING, Sp130LocalizationDictionary.СетьЗдания,
    SpSubnetType.BUILDING_INPUT, Sp130LocalizationDictionary.ВводНаЗдание,
    SpSubnetType.CAMPING, Sp130LocalizationDictionary.ГруппаЗданий)]
public enum SpSubnetType
{
    BUILDING,
    BUILDING_INPUT,
    CAMPING
}
