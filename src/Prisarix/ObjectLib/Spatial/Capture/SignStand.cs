/*
 * Holds a sign string with a height that is compared loosely.
 */
using System;

namespace Prisarix.ObjectLib.Spatial.Capture;

public readonly record struct SignStand(string Sign, double Height)
{
    private const double HeightTolerance = 0.001;

    /// <summary>
    /// Height may differ by at most 0.001, so 2.0 and 2.0009 match; record equality stays exact.
    /// </summary>
    public bool IsLike(SignStand other) => Sign == other.Sign && Math.Abs(Height - other.Height) <= HeightTolerance;
}
