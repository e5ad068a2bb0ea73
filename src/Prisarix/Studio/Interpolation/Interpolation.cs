/*
 * Interpolator that hands its work to an inner StepMin, StepMax or Linear interpolator picked by
 * Mode. The inner one is fed this object's own args and values. It is re-initialized whenever
 * those array references change, so calling Initialize with new arrays takes effect on the next
 * CalcValue.
 */
using Prisarix.Common.Guard;

namespace Prisarix.Studio.Interpolation
{
    public class Interpolation : Interpolator
    {
        private InterpolationMode _mode;
        private Interpolator _interpolator;
        private object _initArgs;
        private object _initValues;

        public InterpolationMode Mode
        {
            get => _mode;
            set
            {
                if (_mode != value)
                {
                    // A new mode drops the old interpolator and the cached references; an
                    // unchanged mode keeps them but is still re-initialized below.
                    _mode = value; _interpolator = null; _initArgs = null; _initValues = null;

                    switch (value)
                    {
                        case InterpolationMode.StepMin:
                            _interpolator = new InterpolatorStepMin(); break;
                        case InterpolationMode.StepMax:
                            _interpolator = new InterpolatorStepMax(); break;
                        case InterpolationMode.Linear:
                            _interpolator = new InterpolatorLinear();
                            break;
                        default:
                            break;
                    }
                }

                if (_interpolator != null) InitializeInner();
            }
        }

        private void InitializeInner()
        {
            var args = GetArgs();
            var values = GetValues();
            if (args == null || values == null) return;
            _interpolator.Initialize(args, values);
            _initArgs = args;
            _initValues = values;
        }

        public override double CalcValue(double arg)
        {
            // Only reference changes are detected, so editing elements inside the same arrays goes
            // unnoticed. A Mode that has an interpolator must be set first, or the call below
            // throws NullReferenceException.
            if (_interpolator != null && (!ReferenceEquals(GetArgs(), _initArgs) || !ReferenceEquals(GetValues(), _initValues)))
                InitializeInner();
            return _interpolator.CalcValue(arg);
        }
    }
}
