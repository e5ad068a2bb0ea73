/*
 * Copies noise level, raised floor and ceiling flags and heights, and fire notification settings
 * from an SCS room contour onto its OPS room extension.
 */
using System;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Acad;
using Prisarix.SCS;

namespace Prisarix.OPS.OpsContours;

/// <summary>
/// конвертор атрибутов приватных помещений OPS
/// </summary>
public sealed class OpsRoomSpecialConverter : IAppSpecificFieldsConverter
{
    [Obsolete]
    public void CopyFields(IAcadObject srcObj, IAcadObject extension)
    {
        // Both type checks must pass. If either object is of another type, the method returns
        // without changing anything.
        if( srcObj is not ScsRoomContour scsRoom || extension is not OpsRoomExtension opsExt )
            return;

        opsExt.NoiseLevel = scsRoom.NoiseLevel;
        opsExt.HasRaisedFloor = scsRoom.HasRaisedFloor;
        opsExt.HasRaisedCeil = scsRoom.HasRaisedCeil;
        opsExt.RaisedFloorHeight = scsRoom.RaisedFloorHeight;
        opsExt.RaisedCeilHeight = scsRoom.RaisedCeilHeight;
        opsExt.HasFireNotification = scsRoom.HasFireNotification;
        opsExt.TypeOfFireNotification = scsRoom.TypeOfFireNotification;
    }
}
