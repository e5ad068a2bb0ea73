/*
 * Three option enums for cable placement, circuit arrangement and control cable position, each
 * member tagged through EnumValue with a WireCommonLocalizationDictionary entry.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS.CableGrooming
{
    public enum ScsCablePlace
    {
        [EnumValue(WireCommonLocalizationDictionary.DifferentShells)]
        DIFFERENT_SHELFS,
        [EnumValue(WireCommonLocalizationDictionary.DifferentTrances)]
        DIFFERENT_TRACES
    }

    /// <summary>
    /// DIFFERENT_SHELFS and DIFFERENT_TRACES use the same dictionary entries as in ScsCablePlace,
    /// but here their values are 1 and 2, not 0 and 1.
    /// </summary>
    public enum ScsCircuitArrangement
    {
        [EnumValue(WireCommonLocalizationDictionary.DifferentCells)]
        DIFFERENT_CELLS,
        [EnumValue(WireCommonLocalizationDictionary.DifferentShells)]
        DIFFERENT_SHELFS,
        [EnumValue(WireCommonLocalizationDictionary.DifferentTrances)]
        DIFFERENT_TRACES
    }

    public enum ScsControlCableArrangement
    {
        [EnumValue(WireCommonLocalizationDictionary.AbovePowerCable)]
        ABOVE_POWER_CABLE,
        [EnumValue(WireCommonLocalizationDictionary.UnderPowerCable)]
        UNDER_POWER_CABLE
    }
}
