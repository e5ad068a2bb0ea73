/*
 * Fills each room item's device list. For every room it sorts the contour's area objects, then
 * adds a factory-made item for each object that is equipment.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;

public sealed class ContourItemDeviceBinder
{
    private readonly IContourUiFactory _factory;

    public ContourItemDeviceBinder(IContourUiFactory factory)
    {
        Guard.ThrowIf.Argument.IsNull(factory);

        _factory = factory;
    }

    public void Bind(IEnumerable<RoomContourItem> rooms)
    {
        Guard.ThrowIf.Argument.IsNull(rooms);

        foreach (var roomItem in rooms)
        {
            AttachDevices(roomItem);
        }
    }
    
    private void AttachDevices(RoomContourItem roomItem)
    {
        // The list is cleared first so that binding the same room again replaces its devices
        // instead of appending duplicates. A room without a contour ends up with an empty list.
        roomItem.ContourSlaves?.Clear();

        var roomContour = roomItem.RoomContour;

        if (roomContour == null)
        {
            return;
        }

        // This sorts the contour's own list in place, so devices are added in the sorted order.
        CollectionUtills.InsertionSort(roomContour.AreaObjects);

        foreach (var areaObject in roomContour.AreaObjects)
        {
            if (areaObject is not IRoomSlave roomSlave || !RoomSlavesService.IsEquipment(roomSlave))
            {
                continue;
            }
            
            var deviceItem = _factory.CreateSlaveItem(roomSlave);
            roomItem.ContourSlaves?.Add(deviceItem);
        }
    }
}
