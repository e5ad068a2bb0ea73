/*
 * Shows a floating property window for objects of a net under a given title.
 */
using Prisarix.Acad;
using System.Collections.Generic;

namespace Prisarix.CAE.TreeFloatingPropertyPage;

public interface ITreeFloatingWindowService
{
	void ShowFloatingPpWindow(IAcadNet net, IEnumerable<IAcadObject> objects, string windowTitle);
}
