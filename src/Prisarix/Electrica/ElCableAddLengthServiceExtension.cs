using System;
using Prisarix.CAE;

namespace Prisarix.Electrica;

/// <summary>
/// Rounding of cable lengths by the step of the project's cable settings.
/// </summary>
public static class ElCableAddLengthServiceExtension
{
    /// <summary>
    /// Rounds <paramref name="length"/> up to the next multiple of <paramref name="roundCoef"/>, as a
    /// group cable rounds its length: 14.6 with step 5 gives 15. A zero step, or a length that is
    /// only the extra length <paramref name="addLength"/>, is left as it is.
    /// </summary>
    public static double RoundLength(this IElCableAddLengthService service, double length, double roundCoef, double addLength)
    {
        if (roundCoef.CompareTo(0.0) == 0 || length.CompareTo(addLength) == 0)
        {
            return length;
        }

        return Math.Ceiling(length / roundCoef) * roundCoef;
    }
}
