/*
 * A tree item that can list the objects it stands for.
 */
using System.Collections.Generic;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.PropertyGrid;

public interface IMultiPropertyGridItem: IItemComposite
{
    IEnumerable<object> GetObjects();
}
