/*
 * Updates a room explication report by passing it to ReportUpdater, with
 * RoomExplicationUpdateCommand as the command type that performs the update.
 */
using Prisarix.CAE.Report.RoomExplication;
using Prisarix.Utils;
using Prisarix.CAE.Report._Common;
using Prisarix.WireCommon.Reports;

namespace Prisarix.Heating.AddIn.Report.RoomExplication;

[Component]
public sealed class HtRoomExplicationUpdater : IRoomExplicationUpdater
{
	#region Methods

	public void UpdateRoomExplication(CAE.Report.RoomExplication.RoomExplication doc)
	{
		ReportUpdater.UpdateReport<CAE.Report.RoomExplication.RoomExplication, RoomExplicationUpdateCommand>(doc);
	}
	#endregion
}
