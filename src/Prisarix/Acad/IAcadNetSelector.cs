/*
 * Contract for net selection, either picked on screen or from given ids.
 */
using System.Collections.Generic;

namespace Prisarix.Acad;

public interface IAcadNetSelector
{
    void SelectNetOnScreenByUser();
    List<IList<GlobalId>> SelectNet(IAcadNet workNet, List<GlobalId> inputIds, bool isSelectionSet);
}
