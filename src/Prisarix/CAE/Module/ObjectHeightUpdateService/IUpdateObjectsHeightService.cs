/*
 * Changes the heights of a read-only list of objects by a single offset.
 */
using Prisarix.Acad;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.ObjectHeightUpdateService;

internal interface IUpdateObjectsHeightService
{
	void UpdateHeights(IReadOnlyList<IAcadObject> cadObjects, double offset);
}
