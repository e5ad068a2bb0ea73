/*
 * Watches for newly created objects and gives every room contour among them the room height of the
 * building-model floor contour it is bound to, then redraws and saves it. The subscription is made
 * once in Initialize, and the handler keeps no state of its own.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ModuleBase;
using Prisarix.Utils;
using System.Linq;

namespace Prisarix.CAE.Module;

/// <summary>
/// Ввод контура помещения - задание высоты из информации о перекрытиях.
/// </summary>
[Component]
public sealed class RoomContourCreator : CwComponent
{
    private readonly IObjectCreatorNotifier _objectCreatorNotifier;

    public RoomContourCreator(IObjectCreatorNotifier objectCreatorNotifier)
    {
        _objectCreatorNotifier = objectCreatorNotifier;
    }

    public override void Initialize()
    {
        _objectCreatorNotifier.ObjectsCreated += OnCreateDevice;
    }

    private static void OnCreateDevice(object sender, Prisarix.Acad.Events.MultipleObjectsArgs createArg)
    {
        var roomContours = createArg.ArgObjects.OfType<RoomContour>().ToList();
        roomContours.ForEach(CreateRoomContour);
    }

    private static void CreateRoomContour(RoomContour roomContour)
    {
        //В случае, когда контур помещения введен вручную, не привязываясь к перекрытиям ЭТС.
        var buildingModelContour = roomContour.GetContour<IBuildingModelFloorContour>();
        if (buildingModelContour != null)
        {
            roomContour.RoomHeightMm = buildingModelContour.RoomFloorHeight;
        }

        // This runs whether or not a height was copied, so a contour drawn by hand is also redrawn
        // and persisted, keeping its own height.
        roomContour.UpdateView();
        roomContour.Save();
    }
}
