/*
 * Converts an area hierarchy model into tree items for display. Project walks each top-level node
 * through ProjectNode, which asks the creator picked for that node for an item and then projects
 * the node's children recursively. When the creator returns an item, the children are nested under
 * it. When it returns null, the node itself is skipped and its children's items rise to its own
 * level. A node with more than one physical contour also gets one item per contour, grouped under
 * a localized category.
 */
using System.Collections.Generic;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.Handlers;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection;

/// <summary>
/// Проецирует иерархию в коллекцию элементов дерева AreaHierarchy.
/// </summary>
[Component]
internal sealed class AreaHierarchyTreeProjector : IAreaHierarchyTreeProjector
{
    private readonly TreeItemCreators _itemCreators;

    public AreaHierarchyTreeProjector(TreeItemCreators itemCreators)
    {
        Guard.ThrowIf.Argument.IsNull(itemCreators, nameof(itemCreators));
        _itemCreators = itemCreators;
    }

    public List<IItemComposite> Project(AreaHierarchyModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        var items = new List<IItemComposite>();
        foreach (var item in model.Items)
            items.AddRange(ProjectNode(item));
        return items;
    }

    private IEnumerable<IItemComposite> ProjectNode(AreaHierarchyNode node)
    {
        var handler = _itemCreators.For(node);
        var item = handler.CreateNodeItem(node);
        // ProjectChildren is lazy, so child items are built only when they are enumerated below,
        // after any contour items have been added; contour items therefore come first in Children.
        var childrenItems = ProjectChildren(node);
        if (item is not null)
        {
            if (node.PhysicalContours.Count > 1)
            {
                item.IsCategorized = true;
                foreach (var contourItem in handler.CreateContourItems(node))
                {
                    contourItem.Category = Localization.CaeProjectLocalizationDictionary.ФизическиеКонтуры.GetLocalizedString();
                    item.Children.Add(contourItem);
                }
            }
            foreach (var childItem in childrenItems)
                item.Children.Add(childItem);
            yield return item;
            yield break;
        }
        foreach (var childItem in childrenItems)
            yield return childItem;
    }

    private IEnumerable<IItemComposite> ProjectChildren(AreaHierarchyNode node)
    {
        foreach (var child in node.Children)
        foreach (var item in ProjectNode(child))
            yield return item;
    }
}
