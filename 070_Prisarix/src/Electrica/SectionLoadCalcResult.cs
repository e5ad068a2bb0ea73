namespace Prisarix.Electrica;

/// <summary>
/// Result of <see cref="ISectionLoadCalculator.Calc"/> for one shell. No caller reads a member of
/// it yet, so it carries none.
/// </summary>
public sealed class SectionLoadCalcResult
{
}
