/*
 * Computes sound maps for a selection of CAD objects and collects the contours it had to pass
 * over. Floors are expanded into the room contours inside them, and territories into the zone
 * contours inside them. Rooms and zones that were selected directly are then handled as they are.
 * Every contour goes through one visited set held by the instance, so a room reached through its
 * floor and also selected directly is examined once. Contours without an acoustic extension are
 * dropped silently. Those that have the extension but no acoustic mode are returned as skipped.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.Module.SoundMap
{
    /// <summary>
    ///     Рассчитывает звуковые карты для выбранных этажей, территорий, помещений и зон.<br />
    ///     Возвращает контуры, пропущенные из-за отсутствия зоны оповещения.
    /// </summary>
    public sealed class CalculateSoundLevelCommandAction
    {
        private readonly IOpsSoundLevelCalcService        _soundLevelService;

        /// <summary>
        /// Keyed by AcId and shared by all four passes of Invoke. It is never cleared, so a second
        /// Invoke on the same instance ignores every contour the first one reached.
        /// </summary>
        private readonly HashSet<GlobalId>                _visitedSubContours = [];

        public CalculateSoundLevelCommandAction(IOpsSoundLevelCalcService soundLevelService)
        {
            Guard.ThrowIf.Argument.IsNull(soundLevelService);

            _soundLevelService = soundLevelService;
        }

        public ImmutableArray<IAcadContour> Invoke(IReadOnlyList<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects);

            ImmutableArray<IAcadContour>.Builder skipped = ImmutableArray.CreateBuilder<IAcadContour>();

            // Container passes run before the direct ones, so a contour found in both is handled,
            // or reported, during the container pass. The skipped list keeps the order of first
            // visit.
            foreach (IBuildingModelFloorContour floor in objects.OfType<IBuildingModelFloorContour>())
            {
                CalculateInside<IRoomContour>(floor, skipped);
            }

            foreach (IBimTerritoryAreaContour territory in objects.OfType<IBimTerritoryAreaContour>())
            {
                CalculateInside<IBimZoneAreaContour>(territory, skipped);
            }

            foreach (IRoomContour room in objects.OfType<IRoomContour>())
            {
                CalculateAndSetSoundMapForContour(room, skipped);
            }

            foreach (IBimZoneAreaContour zone in objects.OfType<IBimZoneAreaContour>())
            {
                CalculateAndSetSoundMapForContour(zone, skipped);
            }

            return skipped.ToImmutable();
        }

        private void CalculateInside<TContour>(
            IAreaContour                              outerContour,
            ImmutableArray<IAcadContour>.Builder       skipped)
            where TContour : class, IAcadContour
        {
            foreach (TContour inner in outerContour.Net.ModelAreaData.GetObjectsInsideArea<TContour>(outerContour, true))
            {
                CalculateAndSetSoundMapForContour(inner, skipped);
            }
        }

        private void CalculateAndSetSoundMapForContour(
            IAcadContour                              contour,
            ImmutableArray<IAcadContour>.Builder       skipped)
        {
            // The id is recorded before the filters below, so a contour that is rejected or
            // skipped once is never examined again or added to the skipped list twice.
            if (!_visitedSubContours.Add(contour.AcId))
            {
                return;
            }

            if (!CanCalcSoundMap(contour))
            {
                return;
            }

            // This is the same test that CalculateSoundMap repeats and throws on. Checking here
            // turns such contours into a report instead of an exception.
            if (!OpsAcousticMode.TryForContour(contour, out _))
            {
                skipped.Add(contour);

                return;
            }

            _soundLevelService.CalculateSoundMap(contour);
        }

        /// <summary>
        /// True when the contour carries an acoustic contour extension. Other contours are outside
        /// sound map calculation and are not reported.
        /// </summary>
        private static bool CanCalcSoundMap(Prisarix.Kit.Reflection.IExtensionableObject contour)
        {
            return contour.GetExtension<IOpsAcousticContourExtension>() is not null;
        }
    }
}
