/*
 * Accepts a selection of exactly one object that is a room contour; an empty selection, several
 * objects or another type all give false.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Guard;

namespace Prisarix.CAE.CadContextMenu.CreateRoomRectZone;

public sealed class CreateRoomRectZoneCommandSupportChecker
{
	public bool Support (ReadOnlyCollection<IAcadObject> objects)
	{
		ThrowIf.Argument.IsNull(objects);
		return objects.Count == 1 && objects.FirstOrDefault() is IRoomContour;
	}
}
