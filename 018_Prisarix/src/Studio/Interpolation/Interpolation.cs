using Prisarix.Common.Guard;

namespace Prisarix.Studio.Interpolation
{
    /// <summary>
    /// Passes each call on to an interpolator chosen by Mode, using this object's own args and
    /// values.
    /// </summary>
    public class Interpolation : Interpolator
    {
        private InterpolationMode _mode;
        private Interpolator _interpolator;

        public InterpolationMode Mode
        {
            get => _mode;
            set
            {
                // Setting the same mode again keeps the current interpolator but still runs
                // Initialize again below.
                if (_mode != value)
                {
                    _mode = value; _interpolator = null;

                    switch (value)
                    {
                        case InterpolationMode.StepMin:
                            _interpolator = new InterpolatorStepMin(); break;
                        case InterpolationMode.StepMax:
                            _interpolator = new InterpolatorStepMax(); break;
                        case InterpolationMode.Linear:
                            _interpolator = new InterpolatorLinear();
                            break;
                        // Any other mode leaves no interpolator, and CalcValue then throws.
                        default:
                            break;
                    }
                }

                // Gives the interpolator this object's arrays, which Initialize sorts in place.
                _interpolator?.Initialize(GetArgs(), GetValues());
            }
        }

        public override double CalcValue(double arg)
        {
            return _interpolator.CalcValue(arg);
        }
    }
}
