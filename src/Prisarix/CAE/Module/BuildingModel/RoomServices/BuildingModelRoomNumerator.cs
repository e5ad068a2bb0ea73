/*
 * Assigns room numbers to room contours floor by floor and assembles a building, floor and room
 * tree of AcadContourTreeItem nodes. The constructor reads the object bank's floor contours into a
 * BimComplex once. Each numbering entry point resolves a floor through that complex and picks the
 * rooms: either all rooms inside the floor's contours, or a user selection in pick order. It hands
 * them to one private routine that writes RoomIndexD and RoomName, and the public caller then
 * saves modified objects. GetBuildings works from separate floor and room lists that
 * LoadRoomsAndFloors refills on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public sealed class BuildingModelRoomNumerator
{
    /// <summary>
    /// Rebuilds the list from the complex on every read, so each GetFloorWithContour call flattens
    /// all buildings again.
    /// </summary>
    private List<IFloor> Floors => _bimComplex.Buildings.SelectMany(b => b.Floors).ToList();

    private readonly IAcadArxService _acadArxService;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IScaledSelectionService _scaledSelectionService;
    private readonly IObjectBankCollection _objectBankCollection;
    private readonly IDialogStack _dialogStack;

    /// <summary>
    /// Filled only by LoadRoomsAndFloorsAndLightingAreas and read by GetBuildings. These lists are
    /// separate from the floors captured in _bimComplex.
    /// </summary>
    private readonly List<IBuildingModelFloorContour> _floorList = new();
    private readonly List<RoomContour> _roomList = new();

    private readonly IAcadNet _net;
    private readonly BimComplex _bimComplex;

    public BuildingModelRoomNumerator(
        IAcadNet net,
        IAcadArxService acadArxService,
        IAcadDBSetter acadDBSetter,
        IScaledSelectionService scaledSelectionService,
        IObjectBankCollection objectBankCollection,
        IDialogStack dialogStack
    )
    {
        Guard.ThrowIf.Argument.IsNull(objectBankCollection);
        Guard.ThrowIf.Argument.IsNull(dialogStack);
        Guard.ThrowIf.Argument.IsNull(acadArxService);
        Guard.ThrowIf.Argument.IsNull(acadDBSetter);
        Guard.ThrowIf.Argument.IsNull(scaledSelectionService);

        _acadArxService = acadArxService;
        _acadDBSetter = acadDBSetter;
        _scaledSelectionService = scaledSelectionService;
        _objectBankCollection = objectBankCollection;
        _dialogStack = dialogStack;
        _net = net;

        // Opens each bank id through the net and drops any object that is not a floor contour.
        var buildingModelFloorContours = objectBankCollection
            .GetObjects(typeof(IBuildingModelFloorContour), true)
            .Select(idIter => _net.OpenObject(idIter))
            .OfType<IBuildingModelFloorContour>()
            .ToList();

        _bimComplex = new BimComplex(buildingModelFloorContours);
    }

    public void NumberRooms()
    {
        // Every floor restarts at 1, so floor 2 rooms become 201, 202 and so on.
        foreach (var floor in _bimComplex.Buildings.SelectMany(b => b.Floors))
        {
            NumberFloorRooms(floor, 1);
        }

        _net.ModelObjects.SaveMeModifiedObjects();
    }

    private IFloor? GetFloorWithContour(IAcadObject contour)
    {
        if (contour is IBuildingModelFloorContour floorContour)
        {
            // Only floor contours can resolve to a floor. Any other contour, rooms included,
            // yields null, and the callers then return without numbering or saving.
            return Floors.FirstOrDefault(f => f.FloorContours.Any(fc => fc == floorContour));
        }

        return null;
    }

    public void NumberFloorRooms(AcadContour contour)
    {
        var currentFloor = GetFloorWithContour(contour);
        if (currentFloor is null) { return; }

        using (var roomStartNumberForm = new RoomStartNumberForm())
        {
            // Cancelling the dialog returns before anything is numbered or saved.
            if (roomStartNumberForm.ShowDialogOnOwner(_dialogStack) != DialogResult.OK) { return; }

            var startNum = roomStartNumberForm.RoomNumber;

            // A zero or negative entry from the form is treated as 1.
            if (startNum <= 0)
            {
                startNum = 1;
            }

            NumberFloorRooms(currentFloor, startNum);
        }

        _net.ModelObjects.SaveMeModifiedObjects();
    }

    public void NumberManualFloorRooms(AcadContour contour)
    {
        var currentFloor = GetFloorWithContour(contour);
        if (currentFloor is null) { return; }

        _acadArxService.acadConsoleWrite("\n" + Localization.CaeProjectLocalizationDictionary.НачатьНумерациюСНомераКомнаты_Enter_01__.GetLocalizedString());

        using (var roomStartNumberForm = new RoomStartNumberForm())
        {
            if (roomStartNumberForm.ShowDialogOnOwner(_dialogStack) != DialogResult.OK) { return; }

            var startNum = roomStartNumberForm.RoomNumber;

            // A null selection ends the command with nothing changed.
            var selectedIds = _scaledSelectionService.SelectWoSet("\n" + Localization.CaeProjectLocalizationDictionary.УкажитеПоследовательностьПомещенийДляПрисоединенияКЭтажу_.GetLocalizedString());
            if (selectedIds is null) { return; }

            // Picked objects that are not RoomContour are dropped, and the remaining pick order
            // becomes the numbering order.
            var rooms = selectedIds.Select(id => _net.OpenObject(id)).OfType<RoomContour>().ToList();

            NumberFloorRooms(currentFloor, rooms, startNum);
        }

        _net.ModelObjects.SaveMeModifiedObjects();
    }

    private void NumberFloorRooms(IFloor floor, int startNum)
    {
        var contours = floor.FloorContours;
        var floorRoomList = new List<RoomContour>();

        foreach (var contour in contours)
        {
            // Rooms are gathered contour by contour in the order GetObjectsInsideArea returns
            // them, and that order becomes the numbering order.
            floorRoomList.AddRange(contour.Net.ModelAreaData.GetObjectsInsideArea<RoomContour>(contour, false));
        }

        NumberFloorRooms(floor, floorRoomList, startNum);
    }

    private void NumberFloorRooms(IFloor floor, IReadOnlyCollection<RoomContour> rooms, int startNum)
    {
        const int defaultD = 100;
        const int d2 = 1000;

        // Chooses the block size d from startNum plus the room count. A sum up to 100 gives d =
        // 100, up to 1000 gives d = 1000, and anything larger leaves every room untouched.
        // Example: floor 3, start 1 and five rooms sum to 6, so d = 100 and the indices are 301 to
        // 305. Floor -2 gives -201 to -205 because the sign is applied after the block arithmetic.
        // Start 96 with five rooms sums to 101, so d = 1000 and floor 2 rooms become 2096 to 2100.
        if (startNum + rooms.Count > d2) { return; }
        var d = (startNum + rooms.Count <= defaultD) ? defaultD : d2;

        foreach (var room in rooms)
        {
            if (floor.FloorNumber != 0)
            {
                room.RoomIndexD = (Math.Abs(floor.FloorNumber) * d + startNum) * Math.Sign(floor.FloorNumber);
                room.RoomName = DoubleParser.ToString(room.RoomIndexD);
            }
            else
            {
                // The ground floor keeps the plain counter as its index. The name takes d +
                // startNum, drops its first digit and prefixes a zero: d = 100 and start 1 give
                // "101", then "01", then "001", while d = 1000 and start 150 give "0150".
                room.RoomIndexD = startNum;
                room.RoomName = (d + startNum).ToString()![1..];
                room.RoomName = "0" + room.RoomName;
            }

            startNum++;
            // Each room is marked modified here, and persisting is left to the public caller's
            // SaveMeModifiedObjects.
            room.Modify();
        }
    }

    internal List<BuildingWrp> GetBuildings()
    {
        var curPaperId = _acadDBSetter.GetCurrentPaperId();
        // Refills _floorList and _roomList and attaches area objects to contours before
        // BuildFloorChildren reads each floor's AreaObjects.
        LoadRoomsAndFloors();

        var usedRooms = new List<IRoomContour>();
        // The outer key is BuildingIndex and the inner key is RoomFloor, both kept in ascending
        // order. Several floor contours with the same floor number share one list in bank order.
        var buildingItemsAndFloorItems = new SortedDictionary<int, SortedList<int, List<AcadContourTreeItem>>>();

        foreach (var floorContour in _floorList)
        {
            var buildingIndex = floorContour.BuildingIndex;
            SortedList<int, List<AcadContourTreeItem>> buildingFloorGroup;

            if (!buildingItemsAndFloorItems.TryGetValue(buildingIndex, out var build))
            {
                buildingFloorGroup = new();
                buildingItemsAndFloorItems.Add(buildingIndex, buildingFloorGroup);
            }
            else
            {
                buildingFloorGroup = build;
            }

            List<AcadContourTreeItem> floorContoursGroup;
            if (buildingFloorGroup.TryGetValue(floorContour.RoomFloor, out var floorC))
            {
                floorContoursGroup = floorC;
            }
            else
            {
                floorContoursGroup = new();
                buildingFloorGroup.Add(floorContour.RoomFloor, floorContoursGroup);
            }

            // Assumes each floor contour is also an AcadContour. BuildFloorChildren records every
            // room it places, which later decides which rooms count as uncategorized.
            var floorItem = new AcadContourTreeItem((floorContour as AcadContour)!, curPaperId);
            BuildFloorChildren(floorItem, usedRooms, curPaperId);
            floorContoursGroup.Add(floorItem);
        }

        // Keeps the rooms not reached through any floor's AreaObjects. Contains is a linear scan
        // of usedRooms for each room.
        var uncategorizedRooms = _roomList.Where(room => !usedRooms.Contains(room)).ToList();
        uncategorizedRooms.InsertionSort();

        var buildingItems = new List<BuildingWrp>();

        // The grouping is flattened: each BuildingWrp gets floor items directly, in floor number
        // order, with no node per floor number.
        foreach (var buildingsWithFloors in buildingItemsAndFloorItems)
        {
            var buildingItem = new BuildingWrp(buildingsWithFloors.Key);

            foreach (var itemsByFloors in buildingsWithFloors.Value)
            {
                foreach (var item in itemsByFloors.Value)
                {
                    buildingItem.Children.Add(item);
                }
            }

            buildingItems.Add(buildingItem);
        }

        // The parameterless BuildingWrp gathers leftover rooms and is appended last, only when it
        // has at least one child.
        var uncategorizedRoomsItem = new BuildingWrp();

        foreach (var room in uncategorizedRooms)
        {
            var roomItem = new AcadContourTreeItem(room, curPaperId);
            uncategorizedRoomsItem.Children.Add(roomItem);
        }

        if (uncategorizedRoomsItem.Children.Count != 0)
        {
            buildingItems.Add(uncategorizedRoomsItem);
        }

        return buildingItems;
    }

    internal void LoadRoomsAndFloors()
    {
        LoadRoomsAndFloorsAndLightingAreas();
        _net.ModelAreaData.AttachObjectsToContours();
    }

    private void LoadRoomsAndFloorsAndLightingAreas()
    {
        // Rooms are queried by the IRoomContour interface, but only RoomContour instances are
        // kept.
        var objBankRooms = _objectBankCollection.GetObjects(typeof(IRoomContour), true);
        var objBankFloors = _objectBankCollection.GetObjects(typeof(IBuildingModelFloorContour), true);

        // Both lists are cleared first, so repeated calls replace their contents rather than
        // appending.
        _floorList.Clear();
        foreach (var id in objBankFloors)
        {
            if (_net.OpenObject(id) is IBuildingModelFloorContour buildingModelFloorContour)
            {
                _floorList.Add(buildingModelFloorContour);
            }
        }

        _roomList.Clear();
        foreach (var id in objBankRooms)
        {
            if (_net.OpenObject(id) is RoomContour roomContour)
            {
                _roomList.Add(roomContour);
            }
        }
    }

    // Private methods

    private static void BuildFloorChildren(AcadContourTreeItem item, ICollection<IRoomContour> usedRooms, int curPaperId)
    {
        // Items wrapping anything other than a floor contour get no children.
        if (item.RealObject is not IBuildingModelFloorContour floorContour) { return; }

        var rooms = new List<RoomContour>();

        foreach (var areaObject in floorContour.AreaObjects)
        {
            if (areaObject is RoomContour roomContour)
            {
                rooms.Add(roomContour);
            }
        }

        // Sorting happens before items are created, so child order follows InsertionSort rather
        // than AreaObjects order.
        rooms.InsertionSort();

        foreach (var room in rooms)
        {
            Guard.ThrowIf.Variable.IsNull(room);
            var roomItem = new AcadContourTreeItem(room, curPaperId);
            item.Children.Add(roomItem);
            // A room listed by several floors' AreaObjects is added under each of them and
            // recorded in usedRooms each time.
            usedRooms.Add(room);
        }
    }
}
