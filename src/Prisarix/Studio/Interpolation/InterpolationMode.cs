namespace Prisarix.Studio.Interpolation
{
    /// <summary>
    /// How <see cref="Interpolation"/> computes a value between the known points.
    /// </summary>
    public enum InterpolationMode
    {
        /// <summary>
        /// No mode chosen yet, the default of a new <see cref="Interpolation"/>: choosing any mode below then
        /// creates its interpolator.
        /// </summary>
        None,

        /// <summary>
        /// Steps, computed by <see cref="InterpolatorStepMin"/>.
        /// </summary>
        StepMin,

        /// <summary>
        /// Steps, computed by <see cref="InterpolatorStepMax"/>.
        /// </summary>
        StepMax,

        /// <summary>
        /// Linear, computed by <see cref="InterpolatorLinear"/>.
        /// </summary>
        Linear
    }
}
