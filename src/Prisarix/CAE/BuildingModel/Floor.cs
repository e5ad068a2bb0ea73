/*
 * Builds one floor from its floor contours and numbers mark objects across the floor. The
 * constructor scans every area object of the contours, wraps room contours as Room and territory
 * objects as Territory, and sorts the rooms. ProcessModel first gathers the numbered objects of
 * each room and then each territory. It then adds the objects that lie outside any room or
 * territory, and finally numbers the whole list with one floor counter. The first contour decides
 * both the building number and the floor number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Studio;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.BuildingModel;

public sealed class Floor : IFloor, IComparable<IFloor>
{
    private readonly IBuildingMarkService _buildingMarkService;

    #region [IFloor Implements]
    public int BuildingNumber => FloorContours.FirstOrDefault()?.BuildingIndex ?? 0;
    public int FloorNumber => FloorContours.FirstOrDefault()?.RoomFloor?? 0;
    public IReadOnlyList<ITerritory> Territories { get; }
    public IReadOnlyList<IRoom> Rooms { get; }
    /// <summary>
    /// Replacing this list later does not rebuild the rooms and territories made in the
    /// constructor.
    /// </summary>
    public IReadOnlyList<IBuildingModelFloorContour> FloorContours { get; set; }
    /// <summary>
    /// Evaluated on each access, so it always reflects the current FloorContours.
    /// </summary>
    public IEnumerable<IAreaObject> AreaObjects => 
        FloorContours.SelectMany(f => f.AreaObjects);

    #endregion
    
    #region [Constructors]

    public Floor(IReadOnlyList<IBuildingModelFloorContour> floorContours, 
                 IBuildingMarkService buildingMarkService,
                 IRoomObjectOrderService roomObjectOrderService)
    {
        Guard.ThrowIf.Argument.IsNull(roomObjectOrderService);
        Guard.ThrowIf.Argument.IsNull(buildingMarkService);
        Guard.ThrowIf.Argument.IsNull(floorContours);

        _buildingMarkService = buildingMarkService;
        FloorContours = floorContours;
        List<IRoom> rooms = [];
        List<ITerritory> territories = [];
            
        foreach (var areaObject in AreaObjects)
        {
            // The two checks are independent, so an object matching both becomes both a room and a
            // territory.
            if (areaObject is IRoomContour roomContour)
            {
                var room = new Room(roomContour, 
                    buildingMarkService,
                    roomObjectOrderService);
                rooms.Add(room);  
            }

            if (areaObject is ITerritoryObjects territoryContour)
            {
                var territory = new Territory(territoryContour, 
                    buildingMarkService,
                    roomObjectOrderService);
                territories.Add(territory);  
            }
        }
        // Rooms are sorted; territories keep the order in which they were found.
        CollectionUtills.InsertionSort(rooms);
        this.Rooms = rooms;
        this.Territories = territories;

    }
    
    #endregion

    public List<IBuildingInfoMark> ProcessModel(Type markType)
    {
        Guard.ThrowIf.Argument.IsNull(markType);
        var floorObjects = new List<IBuildingInfoMark>();
        // Order matters: room and territory objects are added first, so they take the lowest floor
        // numbers.
        CollectSubAreasMarkObjects(markType, floorObjects);
        CollectFloorMarkObjects(markType, floorObjects);
        MarkFloorObjects(floorObjects);
        return floorObjects;
    }

    /// <summary>
    /// Each object is tied to a floor contour. An area object uses the first floor contour among
    /// its own contours, and any other object uses the floor's first contour. Objects without such
    /// a contour are skipped and use no number, so three objects with the middle one skipped get 1
    /// and 2.
    /// </summary>
    private void MarkFloorObjects(List<IBuildingInfoMark> floorObjects)
    {
        var markNumber = 1;
        foreach (var floorObject in floorObjects)
        {
            var floorContour = floorObject is IAreaObject acadObject
                ? acadObject.AreaContours.OfType<IBuildingModelFloorContour>().FirstOrDefault()
                : FloorContours.FirstOrDefault();

            if (floorContour is not null)
            {
                floorObject.FloorObj = floorContour;
                floorObject.FloorMark = FloorNumber.ToString();
                if (floorObject is IMultipleMarkObject multipleMark)
                {
                    for (var i = 0; i < multipleMark.ObjectsCount; i++)
                    {
                        multipleMark.AddMarkData("NumberInFloorMark", i, markNumber);
                        markNumber++;
                    }
                }
                else
                {
                    floorObject.NumberInFloorMark = markNumber.ToString();
                    markNumber++;
                }
            }
        }
    }

    private void CollectFloorMarkObjects(Type markType, List<IBuildingInfoMark> floorObjects)
    {
        var markObjectProvider = _buildingMarkService.GetMarkObjectProvider(markType);
        // Keeps only area objects that are not contours themselves and none of whose area contours
        // is a RoomContour or an ITerritoryObjects.
        var objectsOutParts = AreaObjects.Where(areaObject => !(areaObject is IAcadContour))
            .Where(areaObject => areaObject.AreaContours
                .All(a => !(a is RoomContour) && !(a is ITerritoryObjects)));
        // With a provider, one area object may yield several mark objects. Without one, only
        // objects whose runtime type equals markType exactly are kept, so subclasses are left out.
        var areaMarkObjects = markObjectProvider != null
            ? objectsOutParts.SelectMany(markObjectProvider.GetMarkObjects).ToList()
            : objectsOutParts.OfType<IBuildingInfoMark>().Where(o => o.GetType() == markType).ToList();
        // Objects with a positive RoomIndex come first in ascending order; all others map to
        // int.MaxValue and go last. OrderBy is stable, so indexes 3, none, 1 become 1, 3, none.
        floorObjects.AddRange(areaMarkObjects.OrderBy(markableObject =>
            (markableObject is not IRoomSlave {RoomIndex: > 0} r ? int.MaxValue : r.RoomIndex)));
    }

    private void CollectSubAreasMarkObjects(Type markType, List<IBuildingInfoMark> floorObjects)
    {
       foreach (var room in Rooms)
        {
            floorObjects.AddRange(room.ProcessModel(markType));
        }
       foreach (var territory in Territories)
       {
           floorObjects.AddRange(territory.ProcessModel(markType));
       }
    }

    int IComparable<IFloor>.CompareTo(IFloor other) => FloorNumber.CompareTo(other.FloorNumber);
}
