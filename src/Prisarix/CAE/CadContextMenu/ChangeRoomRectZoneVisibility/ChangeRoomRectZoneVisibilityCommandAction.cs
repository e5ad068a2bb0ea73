/*
 * Toggles IsRectOnPlan on every contour in the list and skips all other objects.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Extensions;
using Guard;

namespace Prisarix.CAE.CadContextMenu.ChangeRoomRectZoneVisibility;

public sealed class ChangeRoomRectZoneVisibilityCommandAction
{
	public void Invoke(IReadOnlyList<IAcadObject> objects)
	{
		ThrowIf.Argument.IsNull(objects);
		// Each flag flips on its own: a pair at true and false becomes false and true.
		objects.OfType<IAcadContour>().ForEach(c => c.IsRectOnPlan = !c.IsRectOnPlan);
	}
}
