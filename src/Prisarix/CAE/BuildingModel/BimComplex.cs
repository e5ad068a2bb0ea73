/*
 * Groups floor contours into buildings by their building index and numbers building marks across
 * the whole complex. The main constructor builds one Building per distinct index and sorts the
 * list, and that order later decides the numbering. ProcessModel collects the marks of the
 * requested type from each building in turn. It then gives them running project numbers starting
 * at 1. The constructor that takes ready buildings does not set AllObjects, so it stays null
 * there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Studio;
using Prisarix.Utils;


namespace Prisarix.CAE.BuildingModel;

public sealed class BimComplex
{
    public IReadOnlyList<IBuilding> Buildings { get; }
    public IReadOnlyList<IBuildingInfoMark> AllObjects { get; }

    public BimComplex(IEnumerable<IBuildingModelFloorContour> floorContours) : this(floorContours, Enumerable.Empty<IBuildingInfoMark>())
    {
    }

    /// <summary>
    /// Takes the mark service and the room-object order service from the platform container instead
    /// of from the caller.
    /// </summary>
    public BimComplex(IEnumerable<IBuildingModelFloorContour> floorContours, IEnumerable<IBuildingInfoMark> allObjects) : this(floorContours, allObjects,
        CwPlatform.ResolveNotNull<IBuildingMarkService>(), CwPlatform.ResolveNotNull<IRoomObjectOrderService>())
    {
    }

    public BimComplex(IEnumerable<IBuildingModelFloorContour> floorContours, IEnumerable<IBuildingInfoMark> allObjects, IBuildingMarkService buildingMarkService,
        IRoomObjectOrderService roomObjectOrderService)
    {
        Guard.ThrowIf.Argument.IsNull(roomObjectOrderService, nameof(roomObjectOrderService));
        Guard.ThrowIf.Argument.IsNull(buildingMarkService, nameof(buildingMarkService));
        Guard.ThrowIf.Argument.IsNull(allObjects, nameof(allObjects));
        Guard.ThrowIf.Argument.IsNull(floorContours, nameof(floorContours));

        // Copies the input into a list, so the marks are read only once here.
        AllObjects = allObjects.ToList();
        // Maps a building index to its floors, which stay in input order within each building.
        Dictionary<int, List<IBuildingModelFloorContour>> floorsByBuildingDict = new Dictionary<int, List<IBuildingModelFloorContour>>();

        foreach (var floor in floorContours)
        {
            int buildingIndex = floor.BuildingIndex;

            if (floorsByBuildingDict.ContainsKey(buildingIndex))
            {
                floorsByBuildingDict[buildingIndex].Add(floor);
            }
            else
            {
                floorsByBuildingDict.Add(buildingIndex, new List<IBuildingModelFloorContour> { floor });
            }
        }

        // One Building per distinct index, each getting every floor with that index. Dictionary
        // order carries no meaning, so the sort below fixes the order.
        var buildings = floorsByBuildingDict.Select(buildingFloors =>
            new Building(buildingFloors.Value, buildingMarkService, roomObjectOrderService)).Cast<IBuilding>().ToList();
        // Sorts the buildings in place, so ProcessModel numbers marks in sorted building order.
        CollectionUtills.InsertionSort(buildings);
        Buildings = buildings;
    }

    public BimComplex(IReadOnlyList<IBuilding> buildings)
    {
        Guard.ThrowIf.Argument.IsNull(buildings, nameof(buildings));
        Buildings = buildings;
    }

    public void ProcessModel(Type markType)
    {
        Guard.ThrowIf.Argument.IsNull(markType, nameof(markType));

        List<IBuildingInfoMark> buildingMarks = new List<IBuildingInfoMark>();

        foreach (var building in Buildings)
        {
            buildingMarks.AddRange(building.ProcessModel(markType));
        }

        // Numbering runs across all buildings. For example, a plain mark, then a multiple mark
        // with ObjectsCount 3, then a plain mark get 1, then 2 to 4, then 5.
        int index = 1;
        // Field name under which MultipleMarkUtil stores each sub-object's number.
        const string numberOfMark = "NumberInProjectMark";

        foreach (var markObject in buildingMarks)
        {
            if (markObject is IMultipleMarkObject multipleMarkObject)
            {
                for (int i = 0; i < multipleMarkObject.ObjectsCount; i++)
                {
                    MultipleMarkUtil.AddMarkData(multipleMarkObject, numberOfMark, i, index);
                    index++;
                }
            }
            else
            {
                markObject.NumberInProjectMark = index.ToString();
                index++;
            }
        }
    }
}
