/*
 * Tree items for the hierarchy selection dialog and the result it produces.
 * HierarchyNodeSelectionItem builds a tree recursively from an AreaHierarchyNode: one item per
 * child node, then, if includeContours is set, one checkable HierarchyContourSelectionItem leaf
 * per physical contour of the node. HierarchySelection holds the chosen root, the contours chosen
 * for each node and the insert matrix.
 */
namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

/// <summary>
/// Leaf for a single contour; it always shows a check box, and its text comes from the node and the
/// contour together.
/// </summary>
internal sealed class HierarchyContourSelectionItem: Item
{
    public HierarchyContourSelectionItem(AreaHierarchyNode node, ILocalCoordinateSystemContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));

        Node = node;
        Contour = contour;
        Text = HierarchyDisplayNames.GetContourDisplayName(node, contour);
    }

    public AreaHierarchyNode Node
    {
        get;
    }
    public ILocalCoordinateSystemContour Contour
    {
        get;
    }

    public override bool IsCheckable
        => true;

    public override bool IsCategoryCheckable
        => true;

    public override IEnumerable<Enum> Images { get; } = new Enum[] { Prisarix.CAE.Images.AreaHierarchyContour };
}

/// <summary>
/// Node items are checkable only in a tree built with includeContours, so a tree built without
/// contours shows node items without check boxes.
/// </summary>
internal sealed class HierarchyNodeSelectionItem: ItemComposite
{
    public HierarchyNodeSelectionItem(AreaHierarchyNode node, bool includeContours)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));

        Node = node;
        IsCategoryCheckable = includeContours;
        Text = HierarchyDisplayNames.GetShortDisplayName(node);
        // The image depends on the node's runtime type; any type other than the four listed
        // throws, which aborts building the whole tree.
        Images = new Enum[] { node switch
        {
            TerritoryNode => Prisarix.CAE.Images.Territory,
            ZoneNode => Prisarix.CAE.Images.BimZone,
            BuildingNode => Prisarix.CAE.Images.Building,
            FloorNode => Prisarix.CAE.Images.Floor,
            _ => throw new System.InvalidOperationException($"Tree presentation is not defined for {node.GetType().Name}."),
        } };

        // Child nodes are added before the node's contour leaves, and includeContours is passed
        // down so the whole subtree follows one mode.
        foreach (var child in node.Children)
            Children.Add(new HierarchyNodeSelectionItem(child, includeContours));

        if (includeContours)
        {
            foreach (var contour in node.PhysicalContours)
                Children.Add(new HierarchyContourSelectionItem(node, contour));
        }
    }

    public AreaHierarchyNode Node
    {
        get;
    }

    public override IEnumerable<Enum> Images
    {
        get;
    }

    public override bool IsCheckable
        => IsCategoryCheckable;

    public override bool IsCategoryCheckable
    {
        get;
    }
}

public sealed class HierarchySelection
{
    internal HierarchySelection(
        AreaHierarchyNode root,
        Dictionary<AreaHierarchyNode, IReadOnlyList<ILocalCoordinateSystemContour>> contoursByNode,
        AreaHierarchyInsertAreaMatrix transformMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(root, nameof(root));
        Guard.ThrowIf.Argument.IsNull(contoursByNode, nameof(contoursByNode));
        Guard.ThrowIf.Argument.IsNull(transformMatrix, nameof(transformMatrix));

        Root = root;
        // ReadOnlyDictionary wraps the passed dictionary rather than copying it, so later changes
        // to the caller's dictionary show through ContoursByNode.
        ContoursByNode = new ReadOnlyDictionary<AreaHierarchyNode, IReadOnlyList<ILocalCoordinateSystemContour>>(contoursByNode);
        TransformMatrix = transformMatrix;
    }

    public AreaHierarchyNode Root
    {
        get;
    }
    public IReadOnlyDictionary<AreaHierarchyNode, IReadOnlyList<ILocalCoordinateSystemContour>> ContoursByNode
    {
        get;
    }
    public AreaHierarchyInsertAreaMatrix TransformMatrix
    {
        get;
    }
}
