/*
 * Sets the mounting height of hybrid and hybrid multi-sensor fire point sensors from the rooms
 * held in the bank collection. It loads the bank, reads the room ids and walks them as room
 * contours. It stops at the first room that contains the sensor and has a raised floor.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.Module.Creators;

internal sealed class OpsFirePointSensorCreator ( IWoBankCollection bankCollectionService ) : IDeviceCreator
{
    public void Create ( IAcadObject obj )
    {
        // дополнительно ввод высоты установки ДИП, если в помещении есть фальшпол (материал "Создание ОПС")
        if ( obj is IOpsFirePointSensor opsFirePointSensor &&
            (opsFirePointSensor.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.HybridSensor ||
            opsFirePointSensor.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.HybridMultiSensor) )
        {
            SetHeightToFps ( opsFirePointSensor );
        }
    }

    private void SetHeightToFps ( IOpsFirePointSensor sensor )
    {
        bankCollectionService.LoadBank ();
        bankCollectionService.GetBankColl ( out GlobalId[] roomIds, 110 );

        // With no room ids, the sensor's height is left as it was.
        if ( roomIds.Length == 0 )
        {
            return;
        }
        IAcadNet net = sensor.Net;
        foreach ( GlobalId roomId in roomIds )
        {
            if ( net.OpenObject ( roomId ) is not RoomContour room )
            {
                continue;
            }

            // The height is reset to 1500 for every id that opens as a RoomContour. A sensor
            // outside every raised-floor room therefore ends at 1500, but only if some room
            // opened.
            sensor.MountingHeightMm = 1500d;

            OpsRoomExtension opsRoomExtension = room.GetExtension<OpsRoomExtension> ();

            // Example: a 300 raised floor in the containing room gives 1500 + 300 = 1800. The
            // return stops later rooms from resetting that value.
            if ( room.IsPointInside ( sensor.AreaPosition ) && opsRoomExtension.HasRaisedFloor )
            {
                sensor.MountingHeightMm += opsRoomExtension.RaisedFloorHeightMm;
                return;
            }
        }
    }
}
