/*
 * Builds the text shown for hierarchy nodes and their contours. The full and short node names come
 * from one switch, and the two differ only for territories and zones, where the full form wraps
 * the id in a localized type format. Buildings and floors always use their format. A contour name
 * starts from the contour's own short name and gains location text only when that name repeats
 * within the node.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;

/// <summary>
/// Выполняет обязанность по отображаемым именам узлов иерархии зданий.
/// </summary>
internal static class HierarchyDisplayNames
{
    public static string GetDisplayName(this AreaHierarchyNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        return BuildNodeDisplayName(node, true);
    }

    public static string GetShortDisplayName(this AreaHierarchyNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        return BuildNodeDisplayName(node, false);
    }

    public static string GetSingleContourNodeDisplayName(this AreaHierarchyNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        var nodeName = node.GetShortDisplayName();
        // Single throws unless the node has exactly one physical contour. Only an IBimAreaContour
        // supplies a name: for a node named Z1 with a contour named Hall the result is "Z1 -
        // Hall", and a blank or missing name leaves just "Z1".
        var contourName = node.PhysicalContours.Single() is IBimAreaContour bimAreaContour ? bimAreaContour.Name : null;
        return string.IsNullOrWhiteSpace(contourName) ? nodeName : nodeName + " - " + contourName;
    }

    public static string GetContourDisplayName(this AreaHierarchyNode node, ILocalCoordinateSystemContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
        var name = LocalCoordinateSystemContourDisplayHelper.GetShortDisplayName(contour);
        // Counts the node's contours that have the same short name, this one included; with two
        // contours both named A, each becomes A followed by an em dash and its paper name and
        // bounds.
        if (node.PhysicalContours.Count(x => LocalCoordinateSystemContourDisplayHelper.GetShortDisplayName(x) == name) <= 1)
            return name;
        return name + " — " + GetLocationText(contour);
    }

    internal static string GetLocationText(ILocalCoordinateSystemContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
        return contour.GetPaperName() + " " + contour.GetBoundsText();
    }

    private static string BuildNodeDisplayName(AreaHierarchyNode node, bool withType)
    {
        return node switch
        {
            TerritoryNode territoryNode => withType
                ? string.Format(CaeProjectLocalizationDictionary.Территория_0_.GetLocalizedString(), territoryNode.Id)
                : territoryNode.Id,
            ZoneNode zoneNode => withType
                ? string.Format(CaeProjectLocalizationDictionary.Зона_0_.GetLocalizedString(), zoneNode.Id)
                : zoneNode.Id,
            BuildingNode buildingNode => string.Format(CadToolwareLocalizationDictionary.LotyFormat.GetLocalizedString(), buildingNode.Id),
            FloorNode floorNode => string.Format(CadToolwareLocalizationDictionary.StoreyFormat.GetLocalizedString(), floorNode.Id.Number, floorNode.Id.BuildingId),
            _ => throw new InvalidOperationException("Display name is not defined for " + node.GetType().Name + ".")
        };
    }
}
