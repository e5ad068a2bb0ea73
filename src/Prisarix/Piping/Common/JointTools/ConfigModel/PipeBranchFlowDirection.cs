namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Unknown sits in the middle, so In is 0 and the default, Unknown is 1 and Out is 2.
    /// </summary>
    public enum PipeBranchFlowDirection
    {
        /// <summary>
        /// Воды вытекает из трубы
        /// </summary>
        In,
        /// <summary>
        /// Direction not determined.
        /// </summary>
        Unknown,

        /// <summary>
        /// Воды уходит в трубопровод
        /// </summary>
        Out
    }
}
