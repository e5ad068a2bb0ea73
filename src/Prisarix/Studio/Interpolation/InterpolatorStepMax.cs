/*
 * Returns the value at the first arg not below the input, clamped to the last value. Example: args
 * [0, 10] with arg 4 give values[1].
 */
using Prisarix.Common.Guard;
using System;

namespace Prisarix.Studio.Interpolation
{
    class InterpolatorStepMax : Interpolator
    {
        public override double CalcValue(double arg)
        {
            var args = GetArgs();
            var values = GetValues();
            int index = Array.BinarySearch(args, arg);

            if (index < 0)
                index = ~index;

            var high = args.Length - 1;

            if (index > high)
                return values[high];

            return values[index];
        }
    }
}
