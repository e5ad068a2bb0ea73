/*
 * Defines the contract for turning hierarchy nodes into tree items and a generic base that
 * connects it to typed handlers. Callers pass an untyped AreaHierarchyNode to the public methods.
 * These check for null, narrow the node through the inherited GetNode and forward it to the
 * protected typed overloads that subclasses implement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;
using Prisarix.Common.Guard;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Handlers;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.Handlers;

internal interface ITreeItemCreator : INodeTypeHandler
{
    IItemComposite? CreateNodeItem(AreaHierarchyNode node);

    IEnumerable<IItemComposite> CreateContourItems(AreaHierarchyNode node);
}

internal abstract class TreeItemCreator<TNode> : NodeTypeHandler<TNode>, ITreeItemCreator
    where TNode : AreaHierarchyNode
{
    protected abstract IItemComposite? CreateNodeItem(TNode node);

    public IItemComposite? CreateNodeItem(AreaHierarchyNode node)
    {
        ThrowIf.Argument.IsNull(node);

        return CreateNodeItem(GetNode(node));
    }

    public IEnumerable<IItemComposite> CreateContourItems(AreaHierarchyNode node)
    {
        ThrowIf.Argument.IsNull(node);

        return CreateContourItems(GetNode(node));
    }

    /// <summary>
    /// Default for node types that add no contour children, such as floors: it returns an empty
    /// sequence rather than null.
    /// </summary>
    protected virtual IEnumerable<IItemComposite> CreateContourItems(TNode node) => Enumerable.Empty<IItemComposite>();

    /// <summary>
    /// Shared helper for subclasses. The text provider is stored, not called, so the contour's name
    /// is worked out again on each read.
    /// </summary>
    protected static AreaHierarchyContourViewModel CreateContourItem<TContour>(TContour contour, Func<string> textProvider) where TContour : class, IAcadContour
    {
        ThrowIf.Argument.IsNull(contour);
        ThrowIf.Argument.IsNull(textProvider);

        return new AreaHierarchyContourViewModel(contour, textProvider);
    }
}
