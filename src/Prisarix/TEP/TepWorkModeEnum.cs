/*
 * Lists TEP work modes. The first four groups are paired with localized captions by the Enum
 * attribute, and further named modes follow without captions. Values start at 0 with
 * TEP_FIST_CATEGORY.
 */
using Prisarix.Reflection;
using static Prisarix.ObjectLib.SP130.Localization.Sp130LocalizationDictionary;

namespace Prisarix.TEP;

[Enum(
    TepWorkModeEnum.TEP_FIST_CATEGORY, ПерваяГруппа,
    TepWorkModeEnum.TEP_SECOND_CATEGORY, ВтораяГруппа,
    TepWorkModeEnum.TEP_THIRD_CATEGORY, ТретьяГруппа,
    TepWorkModeEnum.TEP_FORTH_VATEGORY, ЧетвертаяГруппа
)]
public enum TepWorkModeEnum
{
    TEP_FIST_CATEGORY,
    TEP_SECOND_CATEGORY,
    TEP_THIRD_CATEGORY,
    TEP_FORTH_VATEGORY,

    // Members the callers name beyond the ones above.
    Continuous,
    Intermittent,
    None,
    PartContinuous,
    Periodic
}
