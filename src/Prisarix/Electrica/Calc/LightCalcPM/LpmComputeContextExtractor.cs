/*
 * Builds an LpmComputeContext from LpmInputData. A ray-hit scene is assembled from the area
 * contour and its obstacle contours, a hit tester is created for it, and the grid builder uses
 * that tester to update the grid plan. If the plan cannot be produced, extraction fails with a
 * null context. Otherwise every lighting is turned into a snapshot holding position, axes, active
 * modes, reflection value and photometry, and all of these are bundled with the safety
 * coefficient.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.RayTracing;
using Prisarix.CAE.DotFields;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
    [Component]
    internal sealed class LpmComputeContextExtractor : ILpmComputeContextExtractor
    {
        private readonly IDotFieldGridBuilder _dotFieldGridBuilder;
        private readonly IPlanarSceneRayHitTesterFactory _rayHitTesterFactory;
        private readonly IElLightObstacleContourProvider _obstacleContourProvider;

        public LpmComputeContextExtractor(
            IDotFieldGridBuilder dotFieldGridBuilder,
            IPlanarSceneRayHitTesterFactory rayHitTesterFactory,
            IElLightObstacleContourProvider obstacleContourProvider)
        {
            Guard.ThrowIf.Argument.IsNull(dotFieldGridBuilder, nameof(dotFieldGridBuilder));
            Guard.ThrowIf.Argument.IsNull(rayHitTesterFactory, nameof(rayHitTesterFactory));
            Guard.ThrowIf.Argument.IsNull(obstacleContourProvider, nameof(obstacleContourProvider));

            _dotFieldGridBuilder = dotFieldGridBuilder;
            _rayHitTesterFactory = rayHitTesterFactory;
            _obstacleContourProvider = obstacleContourProvider;
        }

        /// <inheritdoc/>
        public bool TryExtractContext(LpmInputData data, [MaybeNullWhen(false)] out LpmComputeContext context)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            context = null;

            // The hit tester must exist before the grid plan, because the grid builder receives
            // it.
            var hitTester = _rayHitTesterFactory.Create(CreateScene(data));

            // On failure the context stays null and no lighting snapshots are taken.
            if (!_dotFieldGridBuilder.TryUpdateGridPlan(data.ResultData, hitTester, out var gridPlan))
            {
                return false;
            }

            context = new LpmComputeContext(
                hitTester,
                gridPlan,
                SnapshotLightings(data),
                data.LpmArea.LpmCalcData.SafeCoefK);

            return true;
        }

        private RayHitScene CreateScene(LpmInputData data)
        {
            // The area itself forms the main layer at the area height.
            var areaLayer = new ElLightRayHitLayer(
                data.Area,
                data.LpmArea.LpmAreaHeightMm,
                isMainLayer: true);

            // Each obstacle contour becomes a layer at its own contour height. It is marked solid
            // only when it is an IBimSolidAreaContour.
            var obstacleLayers = _obstacleContourProvider
                .GetObstacleContours(data.Area)
                .Select(contour => new ElLightRayHitLayer(
                    contour,
                    ContourHeightHelper.GetContourHeight((IAreaContour)contour),
                    isSolid: contour is IBimSolidAreaContour))
                .ToArray();

            return new RayHitScene(areaLayer, obstacleLayers);
        }

        private static List<LpmLightingSnapshot> SnapshotLightings(LpmInputData data)
        {
            var lightings = data.AllLightings;
            // Skipped lightings keep their slot, so the list has exactly one entry per lighting,
            // in the same order.
            var snapshots = new List<LpmLightingSnapshot>(lightings.Count);
            foreach (var lighting in lightings)
            {
                snapshots.Add(SnapshotLighting(data, lighting));
            }
            return snapshots;
        }

        private static LpmLightingSnapshot SnapshotLighting(LpmInputData data, ElLighting lighting)
        {
            // A lighting without Db yields the shared Skipped snapshot, as does one that is active
            // in no mode.
            if (lighting.Db == null)
            {
                return LpmLightingSnapshot.Skipped;
            }

            var modes = GetModes(data, lighting);
            if (modes == LpmLightingModes.None)
            {
                return LpmLightingSnapshot.Skipped;
            }

            // TotalFlux is read with false and with true, the same flag values that GetModes
            // passes to IsActive.
            var photometry = new LpmLightingPhotometry(
                lighting.Db.CurvePm,
                lighting.Db.TotalFlux(false),
                lighting.Db.TotalFlux(true));

            // The long axis is rotated by minus a quarter turn about Z. The reflection value is
            // stored as the coefficient minus one, so with reflections off 1.0 becomes 0, and a
            // ratio of 1.25 becomes 0.25.
            return new LpmLightingSnapshot(
                data.GetLightingPosition(lighting),
                lighting.GetOpticAxe(),
                lighting.GetLongAxe().GetRotated(Prisarix.Utils.Point3d.Point3d.AxeZ, -System.Math.PI / 2),
                modes,
                GetReflectionCoefficient(data, lighting) - 1,
                photometry);
        }

        private static LpmLightingModes GetModes(LpmInputData data, ElLighting lighting)
        {
            // The flags combine: a lighting active for both flags gets Normal | Emergency, and one
            // active for neither stays None.
            var result = LpmLightingModes.None;
            if (data.IsActive(lighting, false))
            {
                result |= LpmLightingModes.Normal;
            }
            if (data.IsActive(lighting, true))
            {
                result |= LpmLightingModes.Emergency;
            }
            return result;
        }

        private static double GetReflectionCoefficient(LpmInputData data, ElLighting lighting)
        {
            if (!data.LpmArea.LpmCalcData.LpmCalculateReflectionsPrp)
            {
                // Returning 1.0 makes the snapshot's stored reflection value zero.
                return 1.0;
            }

            return data.GetLightingKiRatio(lighting);
        }
    }
}
