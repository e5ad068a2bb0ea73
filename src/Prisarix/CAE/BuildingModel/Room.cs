/*
 * Collects and numbers the mark objects that lie inside one room contour. ProcessModel gets
 * objects of the requested mark type, either through the type's provider or by exact type match,
 * and lets the order service sort them. It then stamps each object with the room contour, the room
 * name and a room-local number starting at 1. Rooms compare through ContourComparer on their
 * contours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.BuildingModel;

public sealed class Room : IRoom, IComparable<IRoom>
{
    private readonly IBuildingMarkService _buildingMarkService;
    private readonly IRoomObjectOrderService _roomObjectOrderService;

    public Room(IRoomContour contour,
        IBuildingMarkService buildingMarkService,
        IRoomObjectOrderService roomObjectOrderService)
    {
        Guard.ThrowIf.Argument.IsNull(roomObjectOrderService);
        Guard.ThrowIf.Argument.IsNull(buildingMarkService);
        Guard.ThrowIf.Argument.IsNull(contour);
        
        this.Contour = contour;

        _buildingMarkService = buildingMarkService;
        _roomObjectOrderService = roomObjectOrderService;
    }
    public IRoomContour Contour { get; }

    public List<IBuildingInfoMark> ProcessModel(Type markType)
    {
        var markObjectProvider = _buildingMarkService.GetMarkObjectProvider(markType);
        // Objects with a positive RoomIndex go first in ascending order and the rest go last. The
        // list built from them is then handed to the order service, which may reorder it.
        var roomObjects = Contour.AreaObjects.OrderBy(areaObject =>
            (areaObject is not IRoomSlave {RoomIndex: > 0} r ? int.MaxValue : r.RoomIndex));
        var areaMarkObjects = markObjectProvider != null 
            ? roomObjects.SelectMany(markObjectProvider.GetMarkObjects).ToList() 
            : roomObjects.OfType<IBuildingInfoMark>().Where(o => o.GetType() == markType).ToList();
        _roomObjectOrderService.SortRoomObjects<IBuildingInfoMark>(areaMarkObjects);
        // Multiple-mark objects take one number per sub-object: a plain object, then one with two
        // sub-objects, then another plain one get 1, 2 to 3, and 4.
        var markNumber = 1;
        foreach (var obj in areaMarkObjects)
        {
            obj.RoomObj = Contour;
            obj.RoomMark = Contour.RoomName;
            if (obj is IMultipleMarkObject multipleMark)
            {
                for (var i = 0; i < multipleMark.ObjectsCount; i++)
                {
                    multipleMark.AddMarkData("NumberInRoomMark", i, markNumber);
                    markNumber++;
                }
            }
            else
            {
                obj.NumberInRoomMark = markNumber.ToString();
                markNumber++;
            }
        }
        return areaMarkObjects;
    }

    int IComparable<IRoom>.CompareTo(IRoom other) => 
        ContourComparer.Comparison(Contour, other.Contour);
}
