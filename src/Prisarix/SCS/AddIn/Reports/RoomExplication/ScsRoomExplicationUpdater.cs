/*
 * Updates a room explication document by passing it to ReportUpdater.UpdateReport, with
 * RoomExplicationUpdateCommand as the update command type.
 */
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.RoomExplication;
using Prisarix.Utils;

namespace Prisarix.SCS.AddIn.Reports.RoomExplication
{
    [Component]
    public sealed class ScsRoomExplicationUpdater : IRoomExplicationUpdater
    {
        public void UpdateRoomExplication(CAE.Report.RoomExplication.RoomExplication doc)
        {
            ReportUpdater.UpdateReport<CAE.Report.RoomExplication.RoomExplication, RoomExplicationUpdateCommand>(doc);
        }
    }
}
