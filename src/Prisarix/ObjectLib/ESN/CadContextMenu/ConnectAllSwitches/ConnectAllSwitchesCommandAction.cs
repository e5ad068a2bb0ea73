/*
 * Connects the single section of a selected switch to every lighting object inside the switch's
 * room contour. The selection must be exactly one switch with a room contour and exactly one
 * ElSwitchSection child, or the call returns unchanged. Lighting objects and room contours on the
 * section's drawing are first fetched from the object bank and opened, then the lighting found
 * inside the room is added as references of the section.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Electrica;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.ConnectAllSwitches;

public sealed class ConnectAllSwitchesCommandAction
{
    private readonly IObjectBankCollection _objectBankCollection;

    private readonly IMasterDeviceConnecting _masterDeviceConnecting;

    private readonly IAcadObjectOpenService _acadNetOpenObjectService;

    public ConnectAllSwitchesCommandAction(IMasterDeviceConnecting masterDeviceConnecting, IAcadObjectOpenService acadNetOpenObjectService, IObjectBankCollection objectBankCollection)
    {
        Guard.ThrowIf.Argument.IsNull(objectBankCollection);
        Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting);
        Guard.ThrowIf.Argument.IsNull(acadNetOpenObjectService);
        _masterDeviceConnecting = masterDeviceConnecting;
        _acadNetOpenObjectService = acadNetOpenObjectService;
        _objectBankCollection = objectBankCollection;
    }

    public void Invoke(IReadOnlyList<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        if (objects.Count != 1)
        {
            return;
        }

        // A selected object that is not an IElSwitch, or a switch whose GetContour yields no
        // RoomContour, ends the command here.
        if (objects.FirstOrDefault() is not IElSwitch elSwitch || elSwitch.GetContour<RoomContour>() is not { } roomContour)
        {
            return;
        }

        List<ElSwitchSection> switchSections = elSwitch.GetChildren<ElSwitchSection>();
        if (switchSections.Count != 1)
        {
            return;
        }

        ElSwitchSection breaker = switchSections.First();
        // The drawing comes from the section's paperId, so only lighting and rooms of that drawing
        // are fetched and opened below, before the area query runs.
        int drawingId = breaker.AcId.paperId;
        IReadOnlyList<GlobalId> objectGlobalIds = _objectBankCollection.GetObjects(typeof(ElLighting), drawingId, true);
        IReadOnlyList<GlobalId> rooms = _objectBankCollection.GetObjects(typeof(IRoomContour), drawingId, true);
        (objectGlobalIds.Concat(rooms)).ForEach(id => _acadNetOpenObjectService.OpenObject<IAcadObject>(id));

        // Найти объекты освещения в контуре Rooms or Floors
        List<ElLighting> lightingObjects = roomContour.Net.ModelAreaData.GetObjectsInsideArea<ElLighting>(roomContour, false);

        // Each lighting object found adds its AcId; when none lies in the room the call still runs
        // with an empty array.
        _masterDeviceConnecting.AddReference(breaker, lightingObjects.Select(areaObject => areaObject.AcId).ToArray());
    }
}
