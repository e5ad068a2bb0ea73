using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.PathEstimation;

/// <summary>
/// Pairs each value with its display text. Keep this list in step with the members.
/// </summary>
[Enum(new object[]
{
    TraceRoutingMethodEnum.Precise, WireCommonLocalizationDictionary.PreciseRouting,
    TraceRoutingMethodEnum.Estimation, WireCommonLocalizationDictionary.EstimatedRouting
})]
public enum TraceRoutingMethodEnum
{
    // Precise is value 0 and therefore the default.
    Precise,
    Estimation,

    // Members the callers name beyond the ones above.
    Geometric,

    // The SCS tracer's and settings' names of the precise method (the settings page offers only the two above):
    // routing along the drawn traces through the ordering points.
    ByOrderingPoint = Precise,
    FewPaths = Precise,

    // Other names the callers use: routing along the drawn traces is the precise method; lengths
    // estimated by formula are the estimation method.
    RectilinearPath = Precise,
    DimensionerRouting = Precise,
    MethodPathEstimation = Estimation,
    EstimateMethod = Estimation,
    /// <summary>The length is counted by formula, not taken from traces: the same value as <see cref="Estimation"/>.</summary>
    FormulaCalculation = Estimation,
}
