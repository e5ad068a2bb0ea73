/*
 * Finds which contours lie inside which, looking only at pairs that are linked through a contour's
 * area objects and are both part of the input. Resolve walks each linked pair once and asks
 * GetContainingContour which side encloses the other. It then records the enclosed contour under
 * the enclosing one. Pairs that are equal, disjoint or of equal area add no nesting, and the equal
 * cases produce a warning in the shared diagnostics list.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Evos.Api.Model.Output;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder;

/// <summary>
/// Вычисляет вложенность связанных контуров.
/// Вложенные контуры становятся детьми контуров, которые их окружают.
/// </summary>
/// <seealso cref="IContourContainmentResolver" />
[Component]
internal sealed class ContourContainmentResolver : IContourContainmentResolver
{
    /// <inheritdoc />
    public ContourNesting Resolve(
        IReadOnlyList<ILocalCoordinateSystemContour> contours,
        List<OperationOutputEntry> diagnostics)
    {
        Guard.ThrowIf.Argument.IsNull(contours, nameof(contours));
        Guard.ThrowIf.Argument.IsNull(diagnostics, nameof(diagnostics));

        // Every input contour gets an entry, even with no nested contours. ToDictionary throws if
        // the same contour instance appears twice in the input.
        var nestedContoursByContour = contours.ToDictionary(
            static x => x,
            static _ => new List<ILocalCoordinateSystemContour>());
        // Records pairs already checked. Both directions are stored so a pair linked from either
        // side is evaluated only once.
        var neighborsByContour = contours.ToDictionary(
            static x => x,
            static _ => new HashSet<ILocalCoordinateSystemContour>());

        foreach (var contour in contours)
        {
            var linkedContours = contour.AreaObjects.OfType<ILocalCoordinateSystemContour>();

            foreach (var linkedContour in linkedContours)
            {
                // Skips self-links, links to contours outside the input (no dictionary entry), and
                // pairs already handled from the other side.
                if (ReferenceEquals(contour, linkedContour) ||
                    !nestedContoursByContour.ContainsKey(linkedContour) ||
                    neighborsByContour[contour].Contains(linkedContour))
                {
                    continue;
                }

                neighborsByContour[contour].Add(linkedContour);
                neighborsByContour[linkedContour].Add(contour);

                var containingContour = GetContainingContour(contour, linkedContour, diagnostics);
                if (containingContour is null)
                {
                    continue;
                }

                // The contour that is not the container is the one recorded as nested. One contour
                // may end up in the lists of several containers if it is linked to each of them.
                var movedContour = ReferenceEquals(containingContour, contour) ? linkedContour : contour;
                nestedContoursByContour[containingContour].Add(movedContour);
            }
        }

        // Converts each List value to IReadOnlyList for ContourNesting, keeping the same list
        // instances.
        return new ContourNesting(
            nestedContoursByContour.ToDictionary(
                static x => x.Key,
                static IReadOnlyList<ILocalCoordinateSystemContour> (x) => x.Value));
    }

    private static ILocalCoordinateSystemContour? GetContainingContour(
        ILocalCoordinateSystemContour first,
        ILocalCoordinateSystemContour second,
        List<OperationOutputEntry> diagnostics)
    {
        // Two emptiness checks on the contour difference, one in each direction. They pick the
        // container directly when exactly one of them is empty.
        bool firstContainsSecond = ContourIntersectionTool.GetContourDifference(first.CurvePnts, second.CurvePnts).Count == 0;
        bool secondContainsFirst = ContourIntersectionTool.GetContourDifference(second.CurvePnts, first.CurvePnts).Count == 0;

        if (firstContainsSecond && !secondContainsFirst)
        {
            return second;
        }

        if (secondContainsFirst && !firstContainsSecond)
        {
            return first;
        }

        // Both differences empty means the contours match. No nesting can be chosen, so a warning
        // is reported.
        if (firstContainsSecond && secondContainsFirst)
        {
            ReportEqualAreas(first, second, diagnostics);
            return null;
        }

        // When neither difference is empty and the intersection is empty too, the contours do not
        // overlap and form no nesting.
        if (ContourIntersectionTool.GetContourIntersection(first.CurvePnts, second.CurvePnts).Count == 0)
        {
            return null;
        }

        var firstArea = PolygonAreaCalculator.CalculateContourArea(first.CurvePnts);
        var secondArea = PolygonAreaCalculator.CalculateContourArea(second.CurvePnts);

        // For partly overlapping contours, the larger area is treated as the container. For
        // example, areas 120.0 and 80.0 return first. Areas differing by at most 1e-05 get the
        // equal-area warning instead.
        if (firstArea.EqualsWithEpsilon(secondArea, 1e-05))
        {
            ReportEqualAreas(first, second, diagnostics);
            return null;
        }

        return firstArea > secondArea ? first : second;
    }

    private static void ReportEqualAreas(
        IAcadObject first,
        IAcadObject second,
        List<OperationOutputEntry> diagnostics)
    {
        // Reports at Warning level with the ids of both contours, so the user can locate the pair
        // whose nesting was left undecided.
        diagnostics.Report(
            new AreaHierarchyDiagnosticPayload(
                typeof(ContourContainmentResolver),
                LocalizationManagerExtension.GetLocalizedString(
                    CaeProjectLocalizationDictionary.НеУдалосьОпределитьВложенностьКонтуров_ПлощадиРавны_),
                new[] { first.AcId, second.AcId }),
            OutputLevel.Warning);
    }
}
