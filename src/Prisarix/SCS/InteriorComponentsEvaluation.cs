namespace Prisarix.SCS
{
    /// <summary>
    /// Object counts to pass to a fitting's GetDbObjects when its interior components are
    /// evaluated rather than counted into a specification.
    /// </summary>
    public static class InteriorComponentsEvaluation
    {
        /// <summary>
        /// The parts of one fitting, as they stand in its card, unmultiplied.
        /// </summary>
        public const int Occuracy1 = 1;
    }
}
