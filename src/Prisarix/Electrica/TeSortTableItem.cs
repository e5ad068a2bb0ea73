/*
 * Builds a sort-table node that copies the item's text, disables sorting and starts expanded only
 * for TeContainerR2 items.
 */
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;

namespace Prisarix.Electrica
{
    public sealed class TeSortTableItem : SortTableItem
    {
       public override void Build(IItem item)
        {
            base.Build(item);
            IsSorted = false;
            Text = item.Text;
            OwnExpandFlag = true;
            Expand = item is TeContainerR2;
        }

    }
}
