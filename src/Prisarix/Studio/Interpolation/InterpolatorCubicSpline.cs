/*
 * Fits a natural cubic spline to the points passed to Initialize and evaluates it. Initialize
 * sizes the arrays. CalcSpline stores the gaps between args in _h and builds a tridiagonal system,
 * which SolveMatrix solves into _a as each point's second derivative. CalcValue finds the interval
 * holding arg and blends that interval's end values using those derivatives.
 */
using Prisarix.Common.Guard;
using Prisarix.Studio.Interpolation;
using System;

namespace Prisarix.Studio.Interpolation
{
    class InterpolatorCubicSpline : Interpolator
    {
        /// <summary>
        /// Holds the second derivative at each arg; the first and last entries stay zero, which is
        /// the natural end condition.
        /// </summary>
        private double[] _a;
        private double[] _h;

        /// <summary>
        /// The arrays must be the same length; the args are sorted before CalcSpline runs.
        /// </summary>
        public override void Initialize(double[] args, double[] values)
        {
            base.Initialize(args, values);

            var count = args.Length;

            _a = new double[count]; _h = new double[count];

            CalcSpline();
        }

        public override double CalcValue(double arg)
        {
            var args = GetArgs();
            var values = GetValues();

            // A miss gives the complement of the first larger arg, and an arg outside the range is
            // clamped to the end values.
            int index = Array.BinarySearch(args, arg);

            if (index < 0)
                index = ~index;

            if (index == 0)
                return values[0];

            var high = args.Length - 1;

            if (index > high)
                return values[high];

            var y1 = arg - args[index - 1];
            var y2 = args[index] - arg;
            // For args {0, 2}, values {1, 5} and arg 0.5, index is 1, y1 is 0.5 and y2 is 1.5;
            // with two points _a is all zero, so the result is (1*1.5 + 5*0.5)/2 = 2.
            return
                (
                    (-_a[index - 1] / 6d * (y2 + _h[index]) * y1 + values[index - 1]) * y2 +
                    (-_a[index] / 6 * (y1 + _h[index]) * y2 + values[index]) * y1
                ) / _h[index];
        }

        private void CalcSpline()
        {
            var args = GetArgs();
            var values = GetValues();
            var n = args.Length;
            var h = _h;

            for (var k = 0; k < n - 1; k++)
            {
                h[k + 1] = args[k + 1] - args[k];
            }

            // The tridiagonal system has n-1 rows; row 0 holds the zero end condition.
            var sub = new double[n - 1];
            var dia = new double[n - 1];
            var sup = new double[n - 1];
            dia[0] = 1;

            for (var k = 1; k <= n - 2; k++)
            {
                dia[k] = (h[k] + h[k + 1]) / 3;
                sup[k] = h[k + 1] / 6;
                sub[k] = h[k] / 6;
                // Equal neighbouring args make a gap of zero, and these divisions then give
                // infinities or NaN.
                _a[k] = (values[k + 1] - values[k]) / _h[k + 1] - (values[k] - values[k - 1]) / _h[k];
            }

            SolveMatrix(sub, dia, sup);
        }

        // метод прогонки
        private void SolveMatrix(double[] sub, double[] dia, double[] sup)
        {
            // n is one less than the point count, so the last _a entry lies outside the system and
            // stays zero.
            int n = sub.Length;

            for (var k = 1; k < n; ++k)
            {
                // Forward elimination.
                sub[k] = sub[k] / dia[k - 1];
                dia[k] = dia[k] - sub[k] * sup[k - 1];
                _a[k] = _a[k] - sub[k] * _a[k - 1];
            }

            _a[n - 1] = _a[n - 1] / dia[n - 1];

            for (var k = n - 2; k >= 0; --k)
            {
                _a[k] = (_a[k] - sup[k] * _a[k + 1]) / dia[k];
            }
        }
    }
}
