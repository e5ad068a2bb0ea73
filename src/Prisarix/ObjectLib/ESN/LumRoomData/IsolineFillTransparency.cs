/*
 * Holds the bounds and default for isoline fill transparency and clamps any value into that range.
 */
namespace Prisarix.ObjectLib.ESN.LumRoomData;

/// <summary>
///     Isoline fill transparency in percent. Range: 0..90 percent.
/// </summary>
public static class IsolineFillTransparency
{
    public const double MinPercent = 0.0;
    public const double MaxPercent = 90.0;
    public const double DefaultPercent = 65.0;

    public static double Clamp(double percent)
    {
        if (percent < MinPercent)
        {
            return MinPercent;
        }

        // Values above 90 become 90; NaN fails both comparisons and is returned unchanged.
        return percent > MaxPercent ? MaxPercent : percent;
    }
}
