/*
 * Builds a tree that groups objects into categories, adds and removes single objects, and re-sorts
 * a subtree into categories, returning the category items created on the way.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.Studio.PropertyGrid;

public interface IPropertyPageTreeManager
{
    IMultiPropertyGridItem BuildTree(IEnumerable<object> objects);

    ReadOnlyList<IItem> UpdateSubTree(IMultiPropertyGridItem subRoot, ITreeControl treeControl);

    IItem AddObject(object newObject, IMultiPropertyGridItem root);

    void RemoveObject(object objectToRemove, IMultiPropertyGridItem root);
}
