/*
 * Declares report record contracts: a sound alarm room record with a settable room contour, a
 * read-only notifier and required level, refreshed by UpdateRecord, and a supply record exposing
 * its supply object.
 */
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Reports
{
    public interface IOpsSoundAlarmRoomRecord
    {
        RoomContour Contour
        {
            get; set;
        }

        IOpsNotifier Notifier
        {
            get;
        }

        void UpdateRecord();

        double SndReqLevel
        {
            get;
        }
    }

    public interface ISupplyRecord
    {
        IAcadObject Supply
        {
            get;
        }
    }
}
