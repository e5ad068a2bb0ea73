/*
 * Declares an update operation on a given RoomExplication document that returns nothing.
 */
namespace Prisarix.CAE.Report.RoomExplication
{
	public interface IRoomExplicationUpdater
	{
		void UpdateRoomExplication(RoomExplication doc);
	}
}
