/*
 * Accepts a selection only when it is non-empty and every object in it is a room contour.
 */
using Guard;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prisarix.CAE.CadContextMenu.ChangeRoomRectZoneVisibility;

public sealed class ChangeRoomRectZoneVisibilityCommandSupportChecker
{
	public bool Support(ReadOnlyCollection<IAcadObject> objects)
	{
		ThrowIf.Argument.IsNull(objects);
		// All alone would return true for an empty selection.
		if (!objects.IsEmpty())
		{
			return objects.All(o => o is IRoomContour);
		}

		return false;
	}
}
