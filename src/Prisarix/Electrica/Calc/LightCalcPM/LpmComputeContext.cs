/*
 * An immutable bundle of the inputs for one lighting computation: the ray hit tester, the grid
 * plan, the lighting snapshots and the safety coefficient. Minimum point distance comes from the
 * grid plan, and whether work may leave the UI thread is decided by the hit tester.
 */
using Prisarix.Acad.RayTracing;
using Prisarix.CAE.DotFields;
using System.Collections.Generic;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
    internal sealed class LpmComputeContext
    {
        public LpmComputeContext(
            IContourRayHitTester hitTester,
            DotFieldGridPlan gridPlan,
            IReadOnlyList<LpmLightingSnapshot> lightings,
            double safeCoefficientK)
        {
            // Only the references are checked; safeCoefficientK is stored without any range check.
            Guard.ThrowIf.Argument.IsNull(hitTester, nameof(hitTester));
            Guard.ThrowIf.Argument.IsNull(gridPlan, nameof(gridPlan));
            Guard.ThrowIf.Argument.IsNull(lightings, nameof(lightings));

            HitTester = hitTester;
            GridPlan = gridPlan;
            Lightings = lightings;
            SafeCoefficientK = safeCoefficientK;
        }

        public IContourRayHitTester HitTester { get; }

        public DotFieldGridPlan GridPlan { get; }

        public IReadOnlyList<LpmLightingSnapshot> Lightings { get; }

        public double SafeCoefficientK { get; }

        public double MinDistanceMm => GridPlan.MinPointDistance;

        public bool CanComputeOutsideUiThread => HitTester.CanTestOutsideUiThread;
    }
}
