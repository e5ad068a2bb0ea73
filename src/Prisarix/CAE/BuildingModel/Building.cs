/*
 * Groups floor contours into the floors of one building and numbers mark objects across the whole
 * building. The contour-based constructor buckets contours by their floor number, builds one Floor
 * per bucket and sorts the floors. ProcessModel then asks each floor, in that order, for its
 * already numbered objects and runs one counter across all of them. The building number is taken
 * from the first floor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Studio;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.BuildingModel;

public sealed class Building : IBuilding, IComparable<IBuilding>
{
    #region [IBuilding Implements]

    /// <summary>
    /// Zero when the building has no floors.
    /// </summary>
    public int Number => Floors.FirstOrDefault()?.BuildingNumber ?? 0;
    public IReadOnlyList<IFloor> Floors { get; }

    #endregion

    #region [Constructors]

    public Building(IEnumerable<IBuildingModelFloorContour> floorsContours,
        IBuildingMarkService buildingMarkService,
        IRoomObjectOrderService roomObjectOrderService)
    {
        Guard.ThrowIf.Argument.IsNull(roomObjectOrderService);
        Guard.ThrowIf.Argument.IsNull(buildingMarkService);
        Guard.ThrowIf.Argument.IsNull(floorsContours);

        // Contours with the same RoomFloor share a bucket, e.g. contours on floors 2, 1, 2 give
        // bucket 2 with two contours and bucket 1 with one.
        var dictionary = new Dictionary<int, List<IBuildingModelFloorContour>>();

        foreach (var floorsContour in floorsContours)
        {
            var floorNum = floorsContour.RoomFloor;
            if (dictionary.ContainsKey(floorNum))
            {
                dictionary[floorNum].Add(floorsContour);
            }
            else
            {
                dictionary.Add(floorNum, [floorsContour]);
            }
        }
        List<Floor> floors = dictionary.Select(floor => new Floor(floor.Value, 
                               buildingMarkService,
                               roomObjectOrderService)).ToList();

        // Floors come out in bucket order, so they are sorted before being stored; Floor compares
        // by its floor number.
        CollectionUtills.InsertionSort(floors);

        this.Floors = floors;
    }

    public Building(IReadOnlyList<IFloor> floors)
    {
        Guard.ThrowIf.Argument.IsNull(floors);

        this.Floors = floors;
    }

    #endregion
    
    public List<IBuildingInfoMark> ProcessModel(Type markType)
    {
        Guard.ThrowIf.Argument.IsNull(markType);
        var floorObjects = new List<IBuildingInfoMark>();
        
        foreach (var floor in Floors)
        {
            floorObjects.AddRange(floor.ProcessModel(markType));
        }
        // Numbering restarts at 1 on each call and continues across floors. A multiple-mark object
        // with three sub-objects takes three consecutive numbers, e.g. 1 to 3, and the next plain
        // object gets 4.
        var markNumber = 1;
        foreach (var floorObject in floorObjects)
        {
            floorObject.BuildingMark = Number.ToString();
            if (floorObject is IMultipleMarkObject multipleMark)
            {
                for (var i = 0; i < multipleMark.ObjectsCount; i++)
                {
                    multipleMark.AddMarkData("NumberInBuildingMark", i, markNumber);
                    markNumber++;
                }
            }
            else
            {
                floorObject.NumberInBuildingMark = markNumber.ToString();
                markNumber++;
            }
        }
        return floorObjects;
    }
    

    int IComparable<IBuilding>.CompareTo(IBuilding other) => Number.CompareTo(other.Number);

    /// <summary>
    /// A non-Building argument becomes a null nullable int, and int's comparison with null returns
    /// 1, so this building sorts after it.
    /// </summary>
    public int CompareTo(object other) => Number.CompareTo((other as Building)?.Number);
}
