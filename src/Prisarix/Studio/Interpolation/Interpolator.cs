/*
 * Base for one-dimensional table lookup. Initialize keeps the given arrays without copying and
 * sorts them in place by args, so the caller's arrays are reordered. CalcValue needs that call
 * first.
 */
using Prisarix.Common.Guard;
using System;

namespace Prisarix.Studio.Interpolation
{
    public abstract class Interpolator
    {
        private double[] _args;
        private double[] _values;

        public abstract double CalcValue(double arg);

        public double[] GetArgs()
        {
            return _args;
        }

        public double[] GetValues()
        {
            return _values;
        }

        public virtual void Initialize(double[] args, double[] values)
        {
            _args = args; _values = values;

            Array.Sort(_args, _values);
        }
    }
}
