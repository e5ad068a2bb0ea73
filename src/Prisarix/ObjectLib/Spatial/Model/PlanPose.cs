using System;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Where and how a plan rectangle lies on the floor.
/// </summary>
/// <remarks>
/// Rotation is in degrees.
/// </remarks>
public readonly record struct PlanPose(double X, double Y, double Rotation)
{
    /// <summary>
    /// How close counts as unmoved.
    /// </summary>
    private const double LengthTolerance = 1e-3;
    /// <summary>
    /// Degrees, and far tighter than the length tolerance.
    /// </summary>
    private const double AngleTolerance = 1e-6;

    /// <summary>
    /// Whether this pose is where <paramref name="other"/> is. Angles compare as bearings, so a turn
    /// just under 360 and a turn of 0 count as the same.
    /// </summary>
    public bool IsNear(PlanPose other)
    {
        // Both sides are in [0, 360), so turn is too. For 359.9999999 against 0, turn is
        // 359.9999999 and 360 - turn is 1e-7, which is within tolerance.
        var turn = Math.Abs(Normalize(Rotation) - Normalize(other.Rotation));

        return Math.Abs(X - other.X) <= LengthTolerance
            && Math.Abs(Y - other.Y) <= LengthTolerance
            && Math.Min(turn, 360 - turn) <= AngleTolerance;
    }

    /// <summary>Whether every number in this pose is finite.</summary>
    public bool IsFinite => double.IsFinite(X) && double.IsFinite(Y) && double.IsFinite(Rotation);

    /// <summary>The rotation in [0, 360).</summary>
    public static double Normalize(double degrees)
    {
        // The remainder keeps the sign of the input: -90 gives -90, which becomes 270 below.
        var normalized = degrees % 360.0;

        if (normalized < 0)
        {
            normalized += 360.0;
        }

        // Adding 360 to a tiny negative remainder can round to exactly 360, so it folds back to 0.
        // A negative zero also matches and comes back as 0.
        return normalized is >= 360.0 or 0.0 ? 0.0 : normalized;
    }
}
