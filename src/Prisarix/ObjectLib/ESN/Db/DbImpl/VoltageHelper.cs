/*
 * Computes a nominal voltage from the pole layout and the rated network type, returning -1 when
 * either is outside the handled sets.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

public static class VoltageHelper
{
    /// <summary>
    /// Example: L_N_PE with Voltage220380 gives 230, and L1_L2_L3_N with Voltage660380 gives 690.
    /// </summary>
    public static double GetVoltage(ElPoleCountEnum poleCount, RatedNetVoltageType voltageType)
    {
        if (!IsSupportedPoleCount(poleCount) || !IsSupportedVoltageType(voltageType))
        {
            return -1;
        }

        // Voltage660380 selects the higher scale (400 or 690). Every other supported type uses the
        // lower scale (230 or 400).
        if (voltageType.HasFlag(RatedNetVoltageType.Voltage660380))
        {
            return GetVoltage660_380(poleCount);
        }

        return GetVoltage380_220(poleCount);
    }

    private static double GetVoltage380_220(ElPoleCountEnum poleCount)
    {
        // Lower scale: single-phase layouts give 230, three-phase layouts give 400, and anything
        // else gives -1.
        return IsSinglePhase(poleCount) ? 230 : IsThreePhase(poleCount) ? 400 : -1;
    }

    private static double GetVoltage660_380(ElPoleCountEnum poleCount)
    {
        return IsSinglePhase(poleCount) ? 400 : IsThreePhase(poleCount) ? 690 : -1;
    }

    private static bool IsSinglePhase(ElPoleCountEnum poleCount)
    {
        return poleCount is ElPoleCountEnum.L_N or ElPoleCountEnum.L_PE or ElPoleCountEnum.L_N_PE;
    }

    private static bool IsThreePhase(ElPoleCountEnum poleCount)
    {
        return poleCount is ElPoleCountEnum.L1_L2_L3 or ElPoleCountEnum.L1_L2_L3_N or ElPoleCountEnum.L1_L2_L3_N_PE;
    }

    private static bool IsSupportedPoleCount(ElPoleCountEnum poleCount) => IsSinglePhase(poleCount) || IsThreePhase(poleCount);

    /// <summary>
    /// Accepts only these exact values, so a combination of flags is rejected with -1 even though
    /// the scale choice above uses HasFlag.
    /// </summary>
    private static bool IsSupportedVoltageType(RatedNetVoltageType voltageType) => voltageType is RatedNetVoltageType.Voltage220380 or RatedNetVoltageType.Voltage380690 or RatedNetVoltageType.Voltage660380;
}
