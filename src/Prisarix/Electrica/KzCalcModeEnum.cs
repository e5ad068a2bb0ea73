/*
 * Lists the Kz calculation modes, but only the first two get display texts from EnumAttribute.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
namespace Prisarix.Electrica;

using Prisarix.Reflection;
using ObjectLib.WireCommon.Db.Localization;

[EnumAttribute
(
    KzCalcModeEnum.PHASE_NULL_MODE,
    WireCommonLocalizationDictionary.KzCalcModeEnum_PHASE_NULL_MODE,
    KzCalcModeEnum.GOST_MODE,
    WireCommonLocalizationDictionary.KzCalcModeEnum_GOST_MODE
)]
public enum KzCalcModeEnum
{
    /// <summary>
    /// The implicit values are PHASE_NULL_MODE 0, GOST_MODE 1, AngleSpline 2, Regular 3 and
    /// SimpleKz 4.
    /// </summary>
    PHASE_NULL_MODE,

    GOST_MODE,

    // Members the callers name beyond the ones above.
    AngleSpline,
    Regular,
    SimpleKz
}
