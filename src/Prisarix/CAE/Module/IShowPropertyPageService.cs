/*
 * Shows property pages for a list of nodes at once.
 */
using Prisarix.Acad;
using System.Collections.Generic;

namespace Prisarix.CAE.Module;

public interface IShowPropertyPageService
{
	void ShowPropPages(List<IAcadNode> nodes);
}
