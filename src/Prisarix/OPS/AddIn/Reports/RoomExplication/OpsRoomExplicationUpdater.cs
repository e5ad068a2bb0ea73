/*
 * Updates a room explication document by handing it to the shared ReportUpdater, with
 * RoomExplicationUpdateCommand as the command type. The class carries the Component attribute.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report.RoomExplication;
using Prisarix.CAE.Report._Common;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.RoomExplication;


[Component]
public sealed class OpsRoomExplicationUpdater : IRoomExplicationUpdater
{

    public void UpdateRoomExplication(CAE.Report.RoomExplication.RoomExplication doc)
    {
        ReportUpdater.UpdateReport<CAE.Report.RoomExplication.RoomExplication, RoomExplicationUpdateCommand>(doc);
    }
}
