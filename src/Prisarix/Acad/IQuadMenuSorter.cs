/*
 * Returns the given quad menu commands as a sorted list.
 */
using System.Collections.Generic;

namespace Prisarix.Acad;

public interface IQuadMenuSorter
{
    List<IQuadMenuCommand> Sort(ICollection<IQuadMenuCommand> commands);
}
