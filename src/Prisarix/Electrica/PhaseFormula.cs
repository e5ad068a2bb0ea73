namespace Prisarix.Electrica;

/// <summary>
/// Phase formulas of a feeder, as values of <see cref="ElPhaseEnum"/>.
/// </summary>
public static class PhaseFormula
{
    /// <summary>
    /// All three phases (ABC): a three-phase load.
    /// </summary>
    public const ElPhaseEnum Three = ElPhaseEnum.ABC;
}
