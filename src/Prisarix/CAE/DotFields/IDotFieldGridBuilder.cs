/*
 * Builds a dot-field grid from result data with a contour ray hit tester, or tries to produce an
 * updated grid plan.
 */
using Prisarix.Acad.RayTracing;

namespace Prisarix.CAE.DotFields;

public interface IDotFieldGridBuilder
{
    bool BuildGrid(DotFieldResultData resultData, IContourRayHitTester hitTester);
    bool TryUpdateGridPlan(DotFieldResultData resultData, IContourRayHitTester hitTester, out DotFieldGridPlan plan);
}
