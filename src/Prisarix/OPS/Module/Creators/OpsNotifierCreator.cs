/*
 * Gives a notifier its default mounting height from the app settings and refreshes the view of
 * notifiers that are vertical cable objects. For sound, sound-and-light and speech notifiers that
 * lie in a room, it then fits that height to the room's useful height, based on the mount type.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.OpsContours;
using Prisarix.SCS;
using System;

namespace Prisarix.OPS.Module.Creators;

internal sealed class OpsNotifierCreator (
    IOpsAppSettingService opsAppSettingService
    ) : IDeviceCreator
{
    public void Create ( IAcadObject obj )
    {

        if ( obj is not IOpsNotifier opsNotifier )
        {
            return;
        }

        opsNotifier.MountingHeightMm = opsAppSettingService.SensorInstData.NotifierHeightMm;

        ( opsNotifier as IScsVerticalCableObject )?.UpdateView ( false );
        if ( opsNotifier.Db is null )
        {
            return;
        }

        if ( opsNotifier.Db.NotifierType is not ( OpsNotifierTypeEnum.Sound or OpsNotifierTypeEnum.SoundAndLight or OpsNotifierTypeEnum.Speech ) )
        {
            return;
        }

        RoomContour? room = opsNotifier.GetContour<RoomContour>();
        if ( room == null )
        {
            return;
        }

        OpsRoomExtension opsRoomExtension = room.GetExtension<OpsRoomExtension>();
        Guard.ThrowIf.Variable.IsNull ( opsRoomExtension, nameof(opsRoomExtension) );


        // The useful height is the room height minus the raised ceiling, when the room has one.
        // For example, 3000 with a 400 raised ceiling gives 2600.
        double heightUsefulRoomM = room.RoomHeightMm - ( opsRoomExtension.HasRaisedCeil ? opsRoomExtension.RaisedCeilHeightMm : 0 );

        switch ( opsNotifier.Db.MountType )
        {
            case OpsNotifierMountType.OnWall:
                // Wall mounts stay 150 below the useful height: with 2600 useful, a 2700 setting
                // drops to 2450, while 2300 is kept.
                if ( heightUsefulRoomM - 150 < opsNotifier.MountingHeightMm )
                {
                    opsNotifier.MountingHeightMm = heightUsefulRoomM - 150;
                }
                break;
            case OpsNotifierMountType.FreeMounting:
                // Free mounting places the notifier at the full useful height.
                opsNotifier.MountingHeightMm = heightUsefulRoomM;
                break;
            default:
                // Other mount types end in an exception after the settings height has already been
                // applied.
                throw new ArgumentOutOfRangeException ();
        }

      
    }
}
