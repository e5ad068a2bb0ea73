/*
 * Returns the value at the last arg not above the input; below the range it gives the first value.
 * Example: args [0, 10] with arg 4 give index 0, so values[0].
 */
using Prisarix.Common.Guard;
using System;

namespace Prisarix.Studio.Interpolation
{
    internal class InterpolatorStepMin : Interpolator
    {
        public override double CalcValue(double arg)
        {
            var args = GetArgs();
            var values = GetValues();
            int index = Array.BinarySearch(args, arg);

            if (index < 0)
                index = ~index - 1;

            if (index < 0)
                return values[0];

            var high = args.Length - 1;

            if (index > high)
                return values[high];

            return values[index];
        }
    }
}
