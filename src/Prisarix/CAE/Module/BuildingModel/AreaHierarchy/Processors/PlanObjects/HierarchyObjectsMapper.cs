/*
 * Decides which single contour each plan object in the area contours belongs to. BuildMap gathers
 * every contour containing each model-providing object and keeps the innermost ones using the
 * nesting data. It maps an object only when the chosen contour is among the selected ones. Cases
 * with no innermost contour, or several, that touch the selection are reported as one warning,
 * which is returned in the result together with the map.
 */
using Evos.Api.Model.Output;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.PlanObjects;

[Component]
internal sealed class HierarchyObjectsMapper : IHierarchyObjectsMapper
{
    public OperationResult<ObjectsToContourMap> BuildMap(
        HierarchySelection selection,
        ContourNesting nestedContoursByContour)
    {
        Guard.ThrowIf.Argument.IsNull(selection, nameof(selection));
        Guard.ThrowIf.Argument.IsNull(nestedContoursByContour, nameof(nestedContoursByContour));

        // Only the nesting keys are scanned, so every contour a plan object can be mapped to is a
        // key of the nesting map.
        var containingContoursByPlanObject = FindContainingContours(nestedContoursByContour.Keys);
        // Sets make the per-pair containment checks in MapObjectsToContours cheap.
        var nestedContourSetsByContour = nestedContoursByContour.ToDictionary(x => x.Key, x => x.Value.ToHashSet());
        // A contour listed under several selection nodes appears only once.
        var selectedContours = selection.ContoursByNode.Values.SelectMany(x => x).ToHashSet();
        var ambiguousContours = new HashSet<ILocalCoordinateSystemContour>();
        var contourByPlanObject = MapObjectsToContours(containingContoursByPlanObject, nestedContourSetsByContour, selectedContours, ambiguousContours);

        var diagnostics = new List<OperationOutputEntry>();
        ReportAmbiguities(ambiguousContours, diagnostics);

        return diagnostics.ToOperationResult(contourByPlanObject);
    }

    /// <summary>
    /// Groups by AcId with the global-id comparer, so one object reached through several contours
    /// gets one entry, keyed by its first instance, with duplicate contours removed. Example:
    /// object A inside C1 and C2 yields A -&gt; [C1, C2].
    /// </summary>
    private static Dictionary<IAcadObject, List<ILocalCoordinateSystemContour>> FindContainingContours(IEnumerable<ILocalCoordinateSystemContour> contours) =>
        contours
        .SelectMany(contour => contour.AreaObjects
            .Where(x => x is IBuildingModelObjectProvider)
            .Select(x => (PlanObject: (IAcadObject)x, Contour: contour)))
        .GroupBy(x => x.PlanObject.AcId, GlobalIdEqualityComparer.Default)
        .ToDictionary(
            group => group.First().PlanObject,
            group => group.Select(x => x.Contour).Distinct().ToList());

    private static ObjectsToContourMap MapObjectsToContours(
        IReadOnlyDictionary<IAcadObject, List<ILocalCoordinateSystemContour>> containingContoursByPlanObject,
        IReadOnlyDictionary<ILocalCoordinateSystemContour, HashSet<ILocalCoordinateSystemContour>> nestedContourSetsByContour,
        ISet<ILocalCoordinateSystemContour> selectedContours,
        ISet<ILocalCoordinateSystemContour> ambiguousContours)
    {
        var map = new Dictionary<IAcadObject, ILocalCoordinateSystemContour>();

        foreach (var (planObject, containingContours) in containingContoursByPlanObject)
        {
            // Keeps the innermost contours, those whose nested set holds none of the other
            // contours containing the object. Example: C2 is nested in C1 and both contain A; C1
            // is dropped because its set holds C2, leaving [C2].
            var primaryContours = containingContours
                .Where(contour => !containingContours.Any(x => nestedContourSetsByContour[contour].Contains(x)))
                .ToList();

            // Zero primaries (for instance when each contour's nested set holds another) or
            // several sibling primaries mean no single owner; this is reported only if some
            // candidate is selected.
            if (primaryContours.Count != 1)
            {
                var picked = primaryContours.Count == 0 ? containingContours : primaryContours;
                if (picked.Any(selectedContours.Contains))
                {
                    ambiguousContours.UnionWith(picked);
                }
            }

            // Falls back to the first containing contour when no primary exists;
            // containingContours is never empty because each group has at least one contour.
            var mappedContour = primaryContours.FirstOrDefault() ?? containingContours[0];
            // An object whose chosen contour is not selected is left out, even if another contour
            // that contains it is selected.
            if (selectedContours.Contains(mappedContour))
            {
                map.Add(planObject, mappedContour);
            }
        }

        return new ObjectsToContourMap(map);
    }

    private static void ReportAmbiguities(
        IReadOnlyCollection<ILocalCoordinateSystemContour> ambiguousContours,
        List<OperationOutputEntry> diagnostics)
    {
        // All ambiguous contours go into one warning; with none, the result carries no
        // diagnostics.
        if (ambiguousContours.Count > 0)
        {
            var payload = new AreaHierarchyDiagnosticPayload(
                typeof(HierarchyObjectsMapper),
                LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ДляНекоторыхОбъектовНеУдалосьОднозначноОпределитьСодержащийИхКонтур_),
                ambiguousContours.Select(x => x.AcId));

            diagnostics.Report(payload, OutputLevel.Warning);
        }
    }
}
