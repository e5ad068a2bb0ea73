/*
 * Matches floor markers to contours and grades each contour. A marker is bound to the contour
 * named by its LocalCoordinateSystemContour. A contour's main markers are the main markers bound
 * to it, plus main markers anywhere that share paper id and label with one of its labelled
 * non-main markers. The verdict follows from these sets: exactly one main marker is valid, several
 * is an error, and with none the cause depends on whether any bound marker exists and has a label.
 * ContourMarkers holds the result and hands out the main marker only when the verdict is valid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utils;
namespace Prisarix.CAE.Module.BuildingModel
{
    internal static class ContourMarkerResolver
    {
        public static ConstantList<ContourMarkers> Resolve(
            IReadOnlyList<ILocalCoordinateSystemContour> contours,
            IReadOnlyList<IFloorMarker> markers
        )
        {
            Guard.ThrowIf.Argument.IsNull(contours, nameof(contours));
            Guard.ThrowIf.Argument.IsNull(markers, nameof(markers));

            // Дешевые проверки на существование маркера на контуре
            var markersByContour = markers.ToLookup(marker => marker.LocalCoordinateSystemContour);

            // Потом попробуем найти главный маркер
            var mainMarkersByPaperAndLabel = markers
                .Where(marker => marker.IsMainFloorMarker && HasLabel(marker))
                .ToLookup(marker => (marker.AcId.paperId, marker.MarkerLabel));

            // Distinct drops repeated contours, so each contour gets a single result.
            return contours
                .Distinct()
                .Select(contour => CreateContourMarkers(
                    contour, markersByContour[contour].ToConstantList(), mainMarkersByPaperAndLabel)
                ).ToConstantList();
        }

        private static ContourMarkers CreateContourMarkers(
            ILocalCoordinateSystemContour contour,
            ConstantList<IFloorMarker> boundMarkers,
            ILookup<(int paperId, string markerLabel), IFloorMarker> mainMarkersByPaperAndLabel
        )
        {
            // Bound main markers are added unconditionally first. Markers reached by label are
            // added only if not already present, so a main marker that is both bound and matched
            // counts once.
            var mainMarkers = ConstantList.CreateBuilder<IFloorMarker>();

            foreach (var mainMarker in boundMarkers.Where(marker => marker.IsMainFloorMarker))
            {
                mainMarkers.Add(mainMarker);
            }

            var nonMainMarkersWithLabel = boundMarkers.Where(
                marker => !marker.IsMainFloorMarker && HasLabel(marker)
            );

            foreach (var nonMainMarker in nonMainMarkersWithLabel)
            {
                // For example, a non-main marker on paper 3 labelled A pulls in every main marker
                // on paper 3 labelled A, from any contour; two such markers lead to
                // SeveralMainMarkers.
                var relatedMainMarkers = mainMarkersByPaperAndLabel[(nonMainMarker.AcId.paperId, nonMainMarker.MarkerLabel)];
                foreach (var mainMarker in relatedMainMarkers)
                {
                    if (!mainMarkers.Contains(mainMarker))
                    {
                        mainMarkers.Add(mainMarker);
                    }
                }
            }

            var mainMarkersConstant = mainMarkers.MoveToConstant();

            return new ContourMarkers(contour, boundMarkers, mainMarkersConstant, GetVerdict(boundMarkers, mainMarkersConstant));
        }

        private static ContourMarkerVerdict GetVerdict(
            ConstantList<IFloorMarker> boundMarkers,
            ConstantList<IFloorMarker> mainMarkers
        )
        {
            // The main-marker count is checked first, so one main marker makes the contour valid
            // regardless of its other markers.
            if (mainMarkers.Count == 1)
            {
                return ContourMarkerVerdict.Valid;
            }

            if (mainMarkers.Count > 1)
            {
                return ContourMarkerVerdict.SeveralMainMarkers;
            }

            if (boundMarkers.IsEmpty)
            {
                return ContourMarkerVerdict.NoMarkers;
            }

            // Попадем сюда, только если главный маркер не найден, а связанные без него присутствуют
            // Т.е. если главный маркер не найден, основной источник проблемы - отсутствие хотя бы одного метки
            if (!boundMarkers.Any(marker => HasLabel(marker)))
            {
                return ContourMarkerVerdict.NonMainMarkersWithoutLabel;
            }

            // Reached when some bound non-main marker has a label but no main marker shares its
            // paper and label.
            return ContourMarkerVerdict.MainMarkerNotFound;
        }

        /// <summary>
        /// A null label and an empty label both count as missing.
        /// </summary>
        private static bool HasLabel(IFloorMarker marker) => !string.IsNullOrEmpty(marker.MarkerLabel);
    }

    internal sealed class ContourMarkers
    {
        public ContourMarkers(
            ILocalCoordinateSystemContour contour,
            ConstantList<IFloorMarker> boundMarkers,
            ConstantList<IFloorMarker> mainMarkers,
            ContourMarkerVerdict verdict
        )
        {
            Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
            Guard.ThrowIf.Argument.IsStructNotInitialized(boundMarkers.IsValid, nameof(boundMarkers));
            Guard.ThrowIf.Argument.IsStructNotInitialized(mainMarkers.IsValid, nameof(mainMarkers));
            // Valid is tied to exactly one main marker, which TryGetMainMarker relies on when it
            // reads index 0.
            Guard.ThrowIf.Precondition.Failed(
                verdict != ContourMarkerVerdict.Valid || mainMarkers.Count == 1,
                "A valid contour must have exactly one main marker");

            Contour = contour;
            BoundMarkers = boundMarkers;
            MainMarkers = mainMarkers;
            Verdict = verdict;
        }

        public ILocalCoordinateSystemContour Contour { get; }

        public ConstantList<IFloorMarker> BoundMarkers { get; }

        public ConstantList<IFloorMarker> MainMarkers { get; }

        public ContourMarkerVerdict Verdict { get; }

        /// <summary>
        /// Returns false for every verdict except Valid, including SeveralMainMarkers, where main
        /// markers exist but must be read from MainMarkers directly.
        /// </summary>
        public bool TryGetMainMarker([MaybeNullWhen(false)] out IFloorMarker mainMarker)
        {
            if (Verdict == ContourMarkerVerdict.Valid)
            {
                mainMarker = MainMarkers[0];
                return true;
            }

            mainMarker = default;
            return false;
        }
    }
}
