/*
 * Interpolates linearly between the neighbouring samples and clamps outside the range. Example:
 * args [0, 10], values [0, 100] and arg 2.5 give index 1 and 0 + 100 * 2.5 / 10 = 25; arg 12 gives
 * 100.
 */
using Prisarix.Common.Guard;
using System;

namespace Prisarix.Studio.Interpolation
{
    class InterpolatorLinear : Interpolator
    {
        public override double CalcValue(double arg)
        {
            var args = GetArgs();
            var values = GetValues();
            int index = Array.BinarySearch(args, arg);

            if (index < 0)
                index = ~index;

            if (index == 0)
                return values[0];

            var high = args.Length - 1;

            if (index > high)
                return values[high];

            return values[index - 1] + (values[index] - values[index - 1]) * (arg - args[index - 1]) / (args[index] - args[index - 1]);
        }
    }
}
