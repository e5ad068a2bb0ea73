/*
 * Pairs each contour with its single main floor marker, using the results of
 * ContourMarkerResolver, and turns each contour that cannot be paired into a warning appended to
 * the caller's diagnostics list. Resolve builds the map. The private helpers build a localized
 * message and the related object ids, and CreateWarning wraps them in a warning-level payload
 * tagged with this resolver's type. The caller's list is changed in place, and each call returns a
 * new dictionary.
 */
namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.ContourTransforms;

using System.Collections.Generic;
using global::Evos.Api.Model.Output;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

[Component]
internal sealed class HierarchyContourMarkerResolver : IHierarchyContourMarkerResolver
{
    public IReadOnlyDictionary<ILocalCoordinateSystemContour, IFloorMarker> Resolve(
        IReadOnlyList<ILocalCoordinateSystemContour> contours,
        IReadOnlyList<IFloorMarker> markers,
        List<OperationOutputEntry> diagnostics)
    {
        // All three guards run before anything is added to diagnostics, so a null argument leaves
        // the caller's list untouched.
        Guard.ThrowIf.Argument.IsNull(contours);
        Guard.ThrowIf.Argument.IsNull(markers);
        Guard.ThrowIf.Argument.IsNull(diagnostics);

        // Only contours with exactly one main marker get an entry; every other contour is left out
        // and reported as a warning instead.
        var markerByContour = new Dictionary<ILocalCoordinateSystemContour, IFloorMarker>();

        // Each resolved item carries its contour, a verdict and the main markers found for it.
        foreach (var item in ContourMarkerResolver.Resolve(contours, markers))
        {
            var contour = item.Contour;

            if (item.TryGetMainMarker(out var mainMarker))
            {
                // Dictionary.Add throws if the resolver yields the same contour twice.
                markerByContour.Add(contour, mainMarker);
                continue;
            }

            // Several main markers give their own warning; any other verdict is reported as a
            // missing marker.
            diagnostics.Add(item.Verdict == ContourMarkerVerdict.SeveralMainMarkers
                ? CreateSeveralMainMarkersWarning(item)
                : CreateMarkerNotFoundWarning(contour));
        }

        return markerByContour;
    }

    private static OperationOutputEntry CreateSeveralMainMarkersWarning(ContourMarkers contourMarkers)
    {
        var contour = contourMarkers.Contour;

        // The first format argument is the number of main markers and the second is the contour's
        // display name.
        var message = string.Format(
            LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НайденоОсновныхМаркеровСовмещения__0____1__),
            contourMarkers.MainMarkers.Count,
            LocalCoordinateSystemContourDisplayHelper.GetDisplayName(contour));

        // The contour comes first in the related ids, followed by each conflicting main marker, so
        // capacity is the marker count plus one.
        var relatedObjectIds = new List<GlobalId>(contourMarkers.MainMarkers.Count + 1) { contour.AcId };

        foreach (var marker in contourMarkers.MainMarkers)
        {
            relatedObjectIds.Add(marker.AcId);
        }

        return CreateWarning(message, relatedObjectIds);
    }

    private static OperationOutputEntry CreateMarkerNotFoundWarning(ILocalCoordinateSystemContour contour)
    {
        var message = string.Format(
            LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НеНайденМаркерСовмещения__0__),
            LocalCoordinateSystemContourDisplayHelper.GetDisplayName(contour));

        // Only the contour's id is related here, because there is no single marker to point to.
        return CreateWarning(message, [contour.AcId]);
    }

    private static OperationOutputEntry CreateWarning(
        string message,
        IEnumerable<GlobalId> relatedObjectIds)
    {
        // The payload records this resolver's type as its source, together with the message and
        // the related ids.
        return new OperationOutputEntry(
            OutputLevel.Warning,
            new AreaHierarchyDiagnosticPayload(
                typeof(HierarchyContourMarkerResolver),
                message,
                relatedObjectIds));
    }
}
