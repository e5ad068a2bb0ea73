/*
 * Component contract deciding, for each tree item, whether TreeFilter accepts it.
 */
using Prisarix.ModuleBase;
using Prisarix.Studio.Tree;

namespace Prisarix.Electrica
{
    public interface IStructPropPageFilter : ICwComponent
    {
        bool TreeFilter(IItem item);
    }
}
