/*
 * Gathers the mark objects of one territory contour, sorts them and numbers them from 1 within the
 * territory, mirroring room numbering. When the mark service returns a provider for the requested
 * type, every area object is expanded through it. Otherwise only objects of exactly that type are
 * kept. The order service sorts the list before numbering, so the numbers follow its order, and
 * territories compare by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.BuildingModel;

public sealed class Territory : ITerritory, IComparable<ITerritory>
{
    private readonly IBuildingMarkService _buildingMarkService;
    private readonly IRoomObjectOrderService _roomObjectOrderService;

    public Territory(ITerritoryObjects contour, 
    IBuildingMarkService buildingMarkService,
    IRoomObjectOrderService roomObjectOrderService)
    {
        Guard.ThrowIf.Argument.IsNull(buildingMarkService);
        Guard.ThrowIf.Argument.IsNull(roomObjectOrderService);
        Guard.ThrowIf.Argument.IsNull(contour);
        
        this.Contour = contour;

        _buildingMarkService = buildingMarkService;
        _roomObjectOrderService = roomObjectOrderService;
    }
    
    public ITerritoryObjects Contour { get; }
    
    public List<IBuildingInfoMark> ProcessModel(Type markType)
    {
        var markObjectProvider = _buildingMarkService.GetMarkObjectProvider(markType);
        // The territory contour is cast to IAreaContour; a contour not implementing it throws
        // InvalidCastException here.
        var areaContour = (IAreaContour)Contour;
        // Without a provider, an object that lies in any room contour is dropped. With a provider,
        // every area object is expanded whether it lies in a room or not.
        var areaMarkObjects = markObjectProvider != null 
            ? areaContour.AreaObjects.SelectMany(markObjectProvider.GetMarkObjects).ToList() 
            : areaContour.AreaObjects.Where(a => 
                    a.AreaContours.All(ac => 
                        ac is not IRoomContour))
                .OfType<IBuildingInfoMark>()
                .Where(a => a.GetType() == markType)
                .ToList();
        _roomObjectOrderService.SortRoomObjects<IBuildingInfoMark>(areaMarkObjects);
        var markNumber = 1;
        foreach (var areaObj in areaMarkObjects.OfType<IBuildingInfoMark>())
        {
            // The territory name is written as the room mark, and the same room number keys are
            // used, so territories number like rooms but set no room object.
            areaObj.RoomMark = Contour.AreaName;
            if (areaObj is IMultipleMarkObject multipleMark)
            {
                // Each sub-object takes its own number, so a plain object followed by one holding
                // 2 gets 1, then 2 and 3.
                for (var i = 0; i < multipleMark.ObjectsCount; i++)
                {
                    multipleMark.AddMarkData("NumberInRoomMark", i, markNumber);
                    markNumber++;
                }
            }
            else
            {
                areaObj.NumberInRoomMark = markNumber.ToString();
                markNumber++;
            }
        }

        return areaMarkObjects;
    }

    /// <summary>
    /// Ordinal comparison goes by character code, so an uppercase "B" sorts before a lowercase "a".
    /// </summary>
    int IComparable<ITerritory>.CompareTo(ITerritory other) => 
        String.CompareOrdinal(Contour.AreaName, other.Contour.AreaName);
}
