/*
 * Registered as a component implementing IRoomExplicationUpdater, it refreshes a room explication
 * document by passing it to ReportUpdater with ElRoomExplicationUpdateCommand as the command type.
 */
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.RoomExplication;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.Reports.RoomExplication
{
    [Component]
    public sealed class ElRoomExplicationUpdater : IRoomExplicationUpdater
    {
        #region Методы

        public void UpdateRoomExplication(Prisarix.CAE.Report.RoomExplication.RoomExplication doc)
        {
            ReportUpdater.UpdateReport<Prisarix.CAE.Report.RoomExplication.RoomExplication,
                ElRoomExplicationUpdateCommand>(doc);
        }

        #endregion
    }
}
