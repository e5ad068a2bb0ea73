/*
 * Picks a zone name from the current name and a constant set of names already taken.
 */
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model
{
	public interface IRoomZoneNameService
	{
		string GetZoneName(string currentName, ConstantSet<string> takenNames);
	}
}
