namespace Prisarix.ASU.Core.ProjectModel.Cables;

public static class CableReserve
{
    /// <summary>The reserve percentage; a setting outside 0..100 falls back to 10.</summary>
    public static double Percent(double setting)
        => setting >= 0d && setting <= 100d ? setting : 10d;
}
