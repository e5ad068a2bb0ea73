/*
 * Keeps a tree of one root node, category nodes under it keyed by GetId, and leaves that wrap
 * single objects. Every node's caption is its pure text plus the number of leaves beneath it, so
 * each operation that adds, removes or moves a leaf then refreshes captions from the changed node
 * up to the top. RemoveObject and UpdateSubTree also prune nodes that become empty. UpdateSubTree
 * reapplies the subclass hooks to every leaf and moves a leaf whose id changed into the matching
 * sibling category, creating it when needed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.PropertyGrid;

public abstract class PropertyPageTreeManager: IPropertyPageTreeManager
{
    private static readonly string AllText = LocalizationManager.Localize<PlatformLocalizationDictionary>
        (PlatformLocalizationDictionary.All);
    /// <summary>
    /// Count suffix added to a node caption, e.g. pure text "Tables" with 3 leaves below becomes
    /// "Tables (3)".
    /// </summary>
    private const string CountPostfixTemplate = " ({0})";

    protected abstract string GetText(object currentObject);
    
    /// <summary>
    /// Leaves with the same id, compared ordinally, share one category node.
    /// </summary>
    protected abstract string GetId(object currentObject);
    
    protected abstract string GetCategoryText(object currentObject);

    protected abstract Enum GetImage(object currentObject);

    public IMultiPropertyGridItem BuildTree(IEnumerable<object> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // Captions read AllText here; the count suffix is added once objects are inserted through
        // AddObject.
        MultiPropertyGridNodeItem currentSubRoot = new (AllText, String.Empty)
        {
            Text = AllText,
            Image = Images.Table
        };
        
        foreach (object obj in objects)
        {
            AddObject(obj, currentSubRoot);
        }
        
        
        return currentSubRoot;
    }

    public IItem AddObject(object newObject, IMultiPropertyGridItem root)
    {
        Guard.ThrowIf.Argument.IsNull(root);
        Guard.ThrowIf.Argument.IsNull(newObject);
        
        string categoryId = GetId(newObject);
        
        // Only the direct children of root are searched, so categories are always one level below
        // the root passed in.
        IItem? item = root.Children.FirstOrDefault(c => c is MultiPropertyGridNodeItem nodeItem &&
                                                        String.Equals(nodeItem.Id, categoryId, StringComparison.Ordinal));

        if (item is not MultiPropertyGridNodeItem nodeItem)
        {
            nodeItem = BuildCategoryItem(newObject, categoryId);
            root.Children.Add(nodeItem);
        }

        MultiPropertyGridLeafItem leafItem = new (newObject);
        UpdateText(leafItem);
        UpdateImage(leafItem);

        nodeItem.Children.Add(leafItem);
        // Recounting starts at the leaf's new category and climbs, so the root's caption also
        // includes the added leaf.
        UpdateCountText(leafItem);

        return leafItem;
    }

    public void RemoveObject(object objectToRemove, IMultiPropertyGridItem root)
    {
        Guard.ThrowIf.Argument.IsNull(root);
        Guard.ThrowIf.Argument.IsNull(objectToRemove);
        // Objects not present in the tree are ignored.
        if (!TryGetItem(root, objectToRemove, out MultiPropertyGridLeafItem? leaf))
        {
            return;
        }

        IItemComposite? itemParent = leaf.Parent;
        if (itemParent is MultiPropertyGridNodeItem nodeItem)
        {
            nodeItem.Children.Remove(leaf);
            // Captions are recounted before pruning; a node pruned afterwards holds no leaves, so
            // its ancestors' counts stay correct.
            UpdateParentsNames(nodeItem, new HashSet<MultiPropertyGridNodeItem>());
            RemoveEmptyItems(nodeItem);
        }
    }

    /// <summary>
    /// Breadth-first search that descends only into node items and matches the first leaf whose
    /// object is the same reference as searchedObject.
    /// </summary>
    private static bool TryGetItem(IMultiPropertyGridItem root, object searchedObject, [MaybeNullWhen(false)] out MultiPropertyGridLeafItem leaf)
    {
        Queue<IMultiPropertyGridItem> queue = [];
        queue.Enqueue(root);
        while (queue.TryDequeue(out IMultiPropertyGridItem? item))
        {
            if (item is MultiPropertyGridLeafItem { } leafItem && searchedObject == leafItem.Object)
            {
                leaf = leafItem;
                return true;
            }
            if (item is MultiPropertyGridNodeItem nodeItem)
            {
                foreach (IMultiPropertyGridItem i in nodeItem.Children.OfType<IMultiPropertyGridItem>())
                {
                    queue.Enqueue(i);
                }
            }
        }

        leaf = null;
        return false;
    }

    /// <summary>
    /// Works depth-first with a stack. A leaf moved by UpdateNode into a category that has not yet
    /// been popped is visited again, and since its id now matches that category only its text and
    /// image are refreshed.
    /// </summary>
    public ReadOnlyList<IItem> UpdateSubTree(IMultiPropertyGridItem subRoot, ITreeControl treeControl)
    {
        Guard.ThrowIf.Argument.IsNull(treeControl);
        Guard.ThrowIf.Argument.IsNull(subRoot);
        List<IItem> updatedItems = [];
        
        Stack<IMultiPropertyGridItem> stack = new ();
        stack.Push(subRoot);

        while (stack.TryPop(out IMultiPropertyGridItem? item))
        {
            if (item is MultiPropertyGridLeafItem leafItem)
            {
                UpdateNode(leafItem, treeControl, out IItem? newItem);
                if (newItem is not null)
                {
                    updatedItems.Add(newItem);
                }
                continue;
            }
            
            // Any item that is not a leaf has its grid-item children pushed; other children are
            // skipped.
            foreach (IMultiPropertyGridItem child in item.Children.OfType<IMultiPropertyGridItem>())
            {
                stack.Push(child);
            }
        }

        return updatedItems;
    }

    /// <summary>
    /// Leaves outside a node item have no captions to refresh.
    /// </summary>
    private void UpdateCountText(IItem objectItem)
    {
        if (objectItem.Parent is not MultiPropertyGridNodeItem isNodeItem)
        {
            return;
        }
        UpdateCountText(isNodeItem);
    }
    
    /// <summary>
    /// Each step recounts its node by a full traversal of that node's subtree, then moves up until
    /// the parent is not a node item.
    /// </summary>
    private void UpdateCountText(MultiPropertyGridNodeItem? nodeItem)
    {
        while (true)
        {
            UpdateText(nodeItem!);
            if (nodeItem!.Parent is not MultiPropertyGridNodeItem parent)
            {
                return;
            }

            nodeItem = parent;
        }
    }

    /// <summary>
    /// Builds a detached category node; callers attach it. Its caption starts without a count until
    /// UpdateText runs on it.
    /// </summary>
    private MultiPropertyGridNodeItem BuildCategoryItem(object selectedObject, string categoryId)
    {
        IItemType itemType = ItemTypeBuilder.GetItemType(selectedObject.GetType());
        string text = GetCategoryText(selectedObject);
        MultiPropertyGridNodeItem nodeItem = new (text, categoryId)
        {
            Text = text,
            Name = itemType.Name,
            IsCategorized = true,
            Image = Images.Table
        };
        
        
        return nodeItem;
    }

    private void UpdateText(MultiPropertyGridNodeItem item)
    {
        item.Text = item.PureText + String.Format(CountPostfixTemplate, GetChildCount(item));
    }

    private void UpdateText(MultiPropertyGridLeafItem item)
    {
        item.Text = GetText(item.Object);
    }

    private void UpdateImage(MultiPropertyGridLeafItem item)
    {
        item.Image = GetImage(item.Object);
    }
    
    /// <summary>
    /// Counts leaves at any depth below item, not direct children only; e.g. two leaves plus a
    /// child node holding three leaves gives 5.
    /// </summary>
    private int GetChildCount(IMultiPropertyGridItem item)
    {
        int result = 0;
        Queue<IMultiPropertyGridItem> queue = new ();
        queue.Enqueue(item);
        while (queue.TryDequeue(out IMultiPropertyGridItem? i))
        {
            foreach (IItem child in i.Children)
            {
                if (child is MultiPropertyGridLeafItem)
                {
                    result++;
                    continue;
                }

                if (child is IMultiPropertyGridItem itemToEnqueue)
                {
                    queue.Enqueue(itemToEnqueue);
                }
            }
        }

        return result;
    }
    
    /// <summary>
    /// Refreshes the leaf, then moves it if its id changed; newItem is set only when a category had
    /// to be created. Example: a leaf under category "a" whose id is now "b" leaves "a", joins the
    /// sibling "b", and "a" is pruned if it became empty.
    /// </summary>
    private void UpdateNode(MultiPropertyGridLeafItem item, ITreeControl treeControl, out IItem? newItem)
    {
        newItem = null;
        UpdateText(item);
        UpdateImage(item);
        string id = GetId(item.Object);
        if (item.Parent is not MultiPropertyGridNodeItem nodeItem)
        {
            return;
        }

        if (String.Equals(nodeItem.Id, id, StringComparison.Ordinal))
        {
            return;
        }
        
        nodeItem.Children.Remove(item);
        
        MultiPropertyGridNodeItem newNodeItem;

        // A category without a parent is a root of the tree control, so the new category is
        // searched for among, and added to, the control's roots.
        if (nodeItem.Parent is null)
        {
            newNodeItem = GetOrCreateNewParent(treeControl.RootList, item, id, out bool isNew);
            if (isNew)
            {
                treeControl.AddRoot(newNodeItem);
                newItem = newNodeItem;
            }
        }
        else
        {
            newNodeItem = GetOrCreateNewParent(nodeItem.Parent.Children, item, id, out bool isNew);
            if (isNew)
            {
                nodeItem.Parent.Children.Add(newNodeItem);
                newItem = newNodeItem;
            }
        }
        
        newNodeItem.Children.Add(item);
        RemoveEmptyItems(nodeItem);
        
        // The shared set makes the second caption walk stop at the first ancestor the first walk
        // already refreshed.
        HashSet<MultiPropertyGridNodeItem> updatedItems = [];

        UpdateParentsNames(nodeItem, updatedItems);
        UpdateParentsNames(newNodeItem, updatedItems);
    }

    /// <summary>
    /// Finds a node with the given id among subRoot by ordinal comparison, or builds a detached
    /// category from the leaf's object and sets isNew.
    /// </summary>
    private MultiPropertyGridNodeItem GetOrCreateNewParent(IEnumerable<IItem> subRoot, MultiPropertyGridLeafItem item, string newId, out bool isNew)
    {
        if (subRoot.FirstOrDefault(root => root is MultiPropertyGridNodeItem nodeItem && String.Equals(nodeItem.Id, newId, StringComparison.Ordinal)) is MultiPropertyGridNodeItem newNodeItem)
        {
            isNew = false;
        }
        else
        {
            newNodeItem = BuildCategoryItem(item.Object, newId);
            isNew = true;
        }
        return newNodeItem;
    }
    
    /// <summary>
    /// Climbs from item, removing each empty composite from its parent; it stops at the first
    /// non-empty one, and a parentless item is kept even when empty.
    /// </summary>
    private static void RemoveEmptyItems(IItemComposite item)
    {
        IItemComposite? currentItem = item;
        while (currentItem.Children.IsEmpty())
        {
            IItemComposite? newParent = currentItem.Parent;
            if (newParent is null)
            {
                return;
            }

            newParent.Children.Remove(currentItem);
            currentItem = newParent;
        }
    }

    private void UpdateParentsNames(MultiPropertyGridNodeItem item, ISet<MultiPropertyGridNodeItem> updatedItems)
    {
        MultiPropertyGridNodeItem? nodeItem = item;
        while (nodeItem is not null)
        {
            // Set.Add returns false for a node already refreshed in this update, which means its
            // ancestors are done too.
            if (!updatedItems.Add(nodeItem))
            {
                return;
            }
            
            UpdateText(nodeItem);

            nodeItem = nodeItem.Parent as MultiPropertyGridNodeItem;
        }
    }
}
