namespace Prisarix.OPS.CheckModule;

/// <summary>
/// How many sets of interior components of a fitting are taken when the checks read them from the
/// catalogue (the objCount argument of the fittings' GetDbObjects).
/// </summary>
internal static class InteriorComponentsEvaluation
{
    /// <summary>
    /// One set: each interior component once, as the check compares kinds, not quantities.
    /// </summary>
    public const int Occuracy1 = 1;
}
