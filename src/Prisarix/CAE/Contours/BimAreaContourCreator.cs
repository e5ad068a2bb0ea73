/*
 * Creates territory, zone and building area contours in a new, loaded net. Each one gets a free
 * number and a marker label, and string-id contours also get a default name. The three public
 * methods share CreateAreaContour. It builds the contour through the object factory, sets ids by
 * concrete type and saves the contour. It then copies the label onto the linked floor marker, sets
 * the circle position and refreshes the view. Numbering takes the smallest positive integer not
 * already used in the same net.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Contours;

/// <summary>
/// Фабрика для "важных" областей
/// Создает контура для полигонов Территории, Здания, Зоны
/// </summary>
[Component]
public sealed class BimAreaContourCreator : BaseContourCreator, IBimAreaContourCreator
{
    public BimAreaContourCreator(IAcadDBSetter databaseSetterService, ICadScaleService cadScaleService, IWoObjectFactory woObjectFactory, IAcadNetFactory acadNetFactory)
        : base(databaseSetterService, cadScaleService, woObjectFactory, acadNetFactory)
    {
    }

    public T CreateTerritoryAreaContour<T>()
        where T : class, IBimTerritoryAreaContour
    {
        return CreateAreaContour<T>();
    }

    public T CreateZoneAreaContour<T>()
        where T : class, IBimZoneAreaContour
    {
        return CreateAreaContour<T>();
    }

    public T CreateBuildingAreaContour<T>()
        where T : class, IBimBuildingAreaContour
    {
        return CreateAreaContour<T>();
    }

    private T CreateAreaContour<T>()
        where T : class, IBimAreaContour
    {
        IAcadNet net = AcadNetFactory.NewNet();
        net.Load();
        T contour = WoObjectFactory.CreateContour<T>(net);
        // A null from the factory ends creation with null, before anything is saved.
        if (contour is null)
        {
            return default;
        }

        // Ids and name are set before SaveMe. The marker and circle position are handled only
        // after it.
        string markerLabel = InitializeContour(contour, net);
        contour.SaveMe();
        InitializeCreatedMarker(contour, net, markerLabel);
        CalcCirclePos(contour);

        return contour;
    }

    private string InitializeContour(IAreaContour contour, IAcadNet net)
    {
        // Dispatch is on the concrete class, so any other IBimAreaContour implementation throws
        // NotSupportedException.
        return contour switch
        {
            BimTerritoryAreaContour territory => InitializeTerritory(territory, net),
            BimZoneAreaContour zone => InitializeZone(zone, net),
            BimBuildingAreaContour building => InitializeBuilding(building, net),
            _ => throw new NotSupportedException($"Неподдерживаемый тип контура: {contour.GetType().FullName}.")
        };
    }

    private static string InitializeTerritory(BimTerritoryAreaContour territory, IAcadNet net)
    {
        return InitializeStringIdContour(
            territory,
            territory.Id,
            value => territory.Id = value,
            net.GetNodes<IBimTerritoryAreaContour>().Select(item => item.Id),
            LocalizationManagerExtension.GetLocalizedString(AreaHierarchyLocalizationDictionary.Территория_),
            LocalizationManagerExtension.GetLocalizedString(AreaHierarchyLocalizationDictionary.Территория_0_));
    }

    private static string InitializeZone(BimZoneAreaContour zone, IAcadNet net)
    {
        return InitializeStringIdContour(
            zone,
            zone.Id,
            value => zone.Id = value,
            net.GetNodes<IBimZoneAreaContour>().Select(item => item.Id),
            LocalizationManagerExtension.GetLocalizedString(AreaHierarchyLocalizationDictionary.Зона_),
            LocalizationManagerExtension.GetLocalizedString(AreaHierarchyLocalizationDictionary.Зона_0_));
    }

    private static string InitializeBuilding(BimBuildingAreaContour building, IAcadNet net)
    {
        // Numbers in use come from other building contours and from the BuildingIndex of floor
        // contours. A newly numbered building therefore skips numbers that floors already refer
        // to.
        IEnumerable<int> usedBuildingIds = net.GetNodes<IBimBuildingAreaContour>()
            .Select(item => item.Id)
            .Concat(net.GetNodes<IBuildingModelFloorContour>()
                .Select(floor => floor.BuildingIndex));
        // A positive Id already on the contour is kept. Zero gets the first free number: for
        // example, used numbers {1, 2, 4} give 3.
        int id = building.Id > 0
            ? building.Id
            : FirstFreeNumber(usedBuildingIds);

        building.Id = id;

        return $"{LocalizationManagerExtension.GetLocalizedString(AreaHierarchyLocalizationDictionary.Здание_)}{id}";
    }

    private static string InitializeStringIdContour(
        IBimAreaContour contour,
        string currentId,
        Action<string> setId,
        IEnumerable<string> existingIds,
        string idPrefix,
        string nameFormat)
    {
        // The free number is computed even when currentId is set, because the default name still
        // uses it. For example, existing ids P1, P3 and Px map to 1, 3 and 0. The 0 is dropped,
        // the result is 2, and the label becomes P2.
        int id = FirstFreeNumber(existingIds, idPrefix);
        string markerLabel = string.IsNullOrWhiteSpace(currentId)
            ? $"{idPrefix}{id}"
            : currentId;

        setId(markerLabel);
        // A non-blank name is kept. Only a blank one gets nameFormat filled with the number.
        contour.Name = string.IsNullOrWhiteSpace(contour.Name)
            ? string.Format(nameFormat, id)
            : contour.Name;

        return markerLabel;
    }

    private static void InitializeCreatedMarker(IAcadObject contour, IAcadNet net, string markerLabel)
    {
        // The marker is matched by its LocalCoordinateSystemContourId against the contour's AcId,
        // and only the first match is updated.
        var marker = net.GetNodes<TbFloorMarker>()
            .FirstOrDefault(item => item.LocalCoordinateSystemContourId == contour.AcId);
        if (marker is null)
        {
            return;
        }

        // A label already on the marker wins over the generated one. The marker is still saved and
        // redrawn either way.
        if (string.IsNullOrWhiteSpace(marker.MarkerLabel))
        {
            marker.MarkerLabel = markerLabel;
        }

        marker.SaveMe();
        marker.UpdateView(false);
    }

    private static int FirstFreeNumber(IEnumerable<string> ids, string prefix)
    {
        // The prefix match ignores case. A suffix that does not parse as an integer counts as 0,
        // which the overload below then ignores.
        return FirstFreeNumber(ids
            .Where(id => !string.IsNullOrWhiteSpace(id) &&
                         id.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            .Select(id => int.TryParse(id[prefix.Length..], out int number) ? number : 0));
    }

    private static int FirstFreeNumber(IEnumerable<int> usedNumbers)
    {
        // Zero and negative numbers never block a value, and duplicates collapse. An empty input
        // gives 1.
        HashSet<int> values = usedNumbers
            .Where(number => number > 0)
            .ToHashSet();

        int result = 1;
        while (values.Contains(result))
        {
            result++;
        }

        return result;
    }

    private static void CalcCirclePos(IAcadContour contour)
    {
        if (contour is null)
        {
            return;
        }

        if (contour.CurvePnts.Count > 0)
        {
            // The first curve point is left out of the center calculation. The view is refreshed
            // whether or not a center was set.
            contour.CirclePos = AcadContour.CalcCenterPoint(contour.CurvePnts.Skip(1).ToList());
        }

        contour.UpdateView(false);
    }
}
