/*
 * Builds an area hierarchy model from the coordinate-system contours and floor markers of a
 * drawing net. Build pairs markers with contours, resolves how the marked contours nest, and then
 * runs fixed steps over one shared build context. Pluggable creators make the nodes, and each
 * physical contour is mapped to its single node. Parents are assigned first from geometric
 * containment and then from explicit providers, and invalidity then spreads from each rejected
 * node to its descendants. Only valid nodes, links, nesting entries and markers reach the model,
 * and its roots are the valid nodes without a valid parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.Creation;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.ExplicitParents;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.ContourTransforms;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder;

/// <inheritdoc />
[Component]
internal sealed class AreaHierarchyBuilder : IAreaHierarchyBuilder
{
    /// <summary>
    /// Creators and providers run in list order, and all of them write into or read from the same
    /// build context.
    /// </summary>
    private readonly IReadOnlyList<INodeCreator> _nodeCreators;
    private readonly IReadOnlyList<IExplicitParentProvider> _explicitParentProviders;
    private readonly IContourContainmentResolver _contourContainmentResolver;
    private readonly IHierarchyContourMarkerResolver _markerResolver;

    public AreaHierarchyBuilder(
        IReadOnlyList<INodeCreator> nodeCreators,
        IReadOnlyList<IExplicitParentProvider> explicitParentProviders,
        IContourContainmentResolver contourContainmentResolver,
        IHierarchyContourMarkerResolver markerResolver)
    {
        Guard.ThrowIf.Argument.IsNull(nodeCreators, nameof(nodeCreators));
        Guard.ThrowIf.Argument.IsNull(explicitParentProviders, nameof(explicitParentProviders));
        Guard.ThrowIf.Argument.IsNull(contourContainmentResolver, nameof(contourContainmentResolver));
        Guard.ThrowIf.Argument.IsNull(markerResolver, nameof(markerResolver));

        _nodeCreators = nodeCreators;
        _explicitParentProviders = explicitParentProviders;
        _contourContainmentResolver = contourContainmentResolver;
        _markerResolver = markerResolver;
    }

    public AreaHierarchyModel Build(IAcadNet net, List<global::Evos.Api.Model.Output.OperationOutputEntry> diagnostics)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(diagnostics, nameof(diagnostics));

        // Сначала ассоциируем маркеры этажей с их областями.
        var markerByContour = _markerResolver.Resolve(
            net.GetNodes<Prisarix.Acad.Ifaces.Contours.ILocalCoordinateSystemContour>(),
            net.GetNodes<Prisarix.Acad.BuildingModel.IFloorMarker>(),
            diagnostics);

        // Only contours that the marker resolver returned as keys enter containment resolution and
        // the hierarchy.
        var contours = markerByContour.Keys.ToList();
        var contourNesting = _contourContainmentResolver.Resolve(contours, diagnostics);
        var context = new AreaHierarchyBuildContext(contours, diagnostics, contourNesting);

        // The order is required: indexing needs every node to exist, and geometric linking reads
        // NodesByContour. Geometric links are recorded before explicit ones, so an explicit link
        // that names a different parent for an already linked child invalidates that child.
        // Invalidation must run after all linking.
        CreateNodes(context);
        IndexNodesByContour(context);
        LinkNodesByGeometry(context);
        LinkNodesByExplicitParents(context);
        InvalidateDescendants(context);

        return CreateModel(context, markerByContour);
    }

    private void CreateNodes(AreaHierarchyBuildContext context)
    {
        foreach (var nodeCreator in _nodeCreators)
        {
            nodeCreator.CreateNodes(context);
        }
    }

    private static void IndexNodesByContour(AreaHierarchyBuildContext context)
    {
        foreach (var node in context.Nodes)
        {
            foreach (var contour in node.PhysicalContours)
            {
                // A contour may back only one node. A second claim aborts the whole build with an
                // exception instead of adding a diagnostic.
                if (!context.NodesByContour.TryAdd(contour, node))
                {
                    throw new InvalidOperationException($"Контур {contour.AcId} отнесён сразу к нескольким нодам иерархии.");
                }
            }
        }
    }

    private void LinkNodesByGeometry(AreaHierarchyBuildContext context)
    {
        // Geometric children are computed for every node before any link is made, so each child's
        // own list can be looked up when filtering out indirect children.
        var geometryChildrenByParent = IndexGeometryChildrenByParent(context);

        foreach (var parent in context.Nodes)
        {
            var geometryChildren = geometryChildrenByParent[parent];

            // Only direct children are linked. For example, floor A contains room B, which
            // contains zone C. A's geometric children are B and C, but C is also in B's list, so A
            // links only B and B links C.
            foreach (var child in ExcludeIndirectGeometryChildren(geometryChildren, geometryChildrenByParent))
            {
                TryLinkChildToParent(context, child, parent);
            }
        }
    }

    private Dictionary<AreaHierarchyNode, IReadOnlyList<AreaHierarchyNode>> IndexGeometryChildrenByParent(AreaHierarchyBuildContext context)
    {
        var childrenByParent = new Dictionary<AreaHierarchyNode, IReadOnlyList<AreaHierarchyNode>>();

        foreach (var parent in context.Nodes)
        {
            childrenByParent.Add(parent, FindGeometryChildren(parent, context));
        }

        return childrenByParent;
    }

    private static IReadOnlyList<AreaHierarchyNode> ExcludeIndirectGeometryChildren(
        IReadOnlyList<AreaHierarchyNode> geometryChildren,
        IReadOnlyDictionary<AreaHierarchyNode, IReadOnlyList<AreaHierarchyNode>> geometryChildrenByParent)
    {
        // Any candidate that is itself a geometric child of another candidate is dropped, which
        // leaves the outermost levels inside the parent.
        var indirectChildren = geometryChildren
            .SelectMany(child => geometryChildrenByParent[child])
            .ToHashSet();

        return geometryChildren.Except(indirectChildren).ToList();
    }

    private IReadOnlyList<AreaHierarchyNode> FindGeometryChildren(AreaHierarchyNode parent, AreaHierarchyBuildContext context)
    {
        var result = new List<AreaHierarchyNode>();
        var foundChildren = new HashSet<AreaHierarchyNode>();

        foreach (var contour in parent.PhysicalContours)
        {
            // The nested contours of every physical contour of the parent are scanned, and nested
            // contours that belong to no node are skipped.
            foreach (var nestedContour in context.NestedContoursByContour[contour])
            {
                // The parent's own contours are skipped, the containment rules can veto a pair,
                // and foundChildren keeps a child that appears under several of the parent's
                // contours from being added twice. The result keeps the order in which children
                // were first found.
                if (context.NodesByContour.TryGetValue(nestedContour, out var child)
                    && !ReferenceEquals(parent, child)
                    && NodeContainmentRules.CanContain(parent, child)
                    && foundChildren.Add(child))
                {
                    result.Add(child);
                }
            }
        }

        return result;
    }

    private void LinkNodesByExplicitParents(AreaHierarchyBuildContext context)
    {
        foreach (var provider in _explicitParentProviders)
        {
            foreach (var link in provider.GetParentLinks(context.Nodes))
            {
                TryLinkChildToParent(context, link.Child, link.Parent);
            }
        }
    }

    /// <summary>
    /// Назначает <paramref name="parent"/> родителем <paramref name="child"/> с контролем конфликта.
    /// При конфликте нода потомка помечается как инвалидная.
    /// </summary>
    private void TryLinkChildToParent(AreaHierarchyBuildContext context, AreaHierarchyNode child, AreaHierarchyNode parent)
    {
        // An already invalid child is not linked again. Any parent it got earlier stays in
        // ParentByChild, but CreateModel filters out that link.
        if (context.InvalidNodes.Contains(child))
        {
            return;
        }

        if (ReferenceEquals(parent, child))
        {
            context.AddWarning(
                string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.КонтурВложенСамВСебя__0__), HierarchyDisplayNames.GetDisplayName(child)),
                child.PhysicalContours);
            context.InvalidNodes.Add(child);
            return;
        }

        // Getting the same parent again is a silent no-op, as when geometry and an explicit
        // provider agree. A different parent invalidates the child but leaves the first link
        // recorded.
        if (context.ParentByChild.TryGetValue(child, out var existedParent))
        {
            if (!ReferenceEquals(parent, existedParent))
            {
                context.AddWarning(
                    string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НайденоНесколькоРазныхРодителей__0__), HierarchyDisplayNames.GetDisplayName(child)),
                    child.PhysicalContours);
                context.InvalidNodes.Add(child);
            }

            return;
        }

        // Checked before the link is added, so ParentByChild never holds a loop. For example, with
        // C→Q and Q→P already recorded, linking P as a child of C would close a cycle.
        if (CreatesCycle(child, parent, context.ParentByChild))
        {
            context.AddError(
                string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ВложенностьОбразуетЦикл__0____1__), HierarchyDisplayNames.GetDisplayName(parent), HierarchyDisplayNames.GetDisplayName(child)),
                parent.PhysicalContours.Concat(child.PhysicalContours));
            context.InvalidNodes.Add(child);
            return;
        }

        context.ParentByChild.Add(child, parent);
    }

    /// <summary>
    /// <c>child</c> образует цикл, если сам является предком <c>parent</c>.
    /// </summary>
    private static bool CreatesCycle(
        AreaHierarchyNode child,
        AreaHierarchyNode parent,
        IReadOnlyDictionary<AreaHierarchyNode, AreaHierarchyNode> parentByChild)
    {
        // The walk starts at parent, which is not compared with child because the self-link case
        // was rejected earlier. It climbs one recorded parent at a time and ends because the map
        // stays acyclic.
        var ancestor = parent;

        while (parentByChild.TryGetValue(ancestor, out var next))
        {
            ancestor = next;

            if (ReferenceEquals(ancestor, child))
            {
                return true;
            }
        }

        return false;
    }

    private static void InvalidateDescendants(AreaHierarchyBuildContext context)
    {
        // The lookup yields an empty sequence for a node that has no children, so leaves need no
        // special case.
        var childrenByParent = context.ParentByChild
            .ToLookup(item => item.Value, item => item.Key);

        var invalidNodes = new Queue<AreaHierarchyNode>(context.InvalidNodes);

        while (invalidNodes.Count > 0)
        {
            var invalidNode = invalidNodes.Dequeue();

            foreach (var child in childrenByParent[invalidNode])
            {
                // Add returns false for nodes that are already invalid, so each node is queued at
                // most once, even when it is reachable from several invalid ancestors.
                if (context.InvalidNodes.Add(child))
                {
                    invalidNodes.Enqueue(child);
                }
            }
        }
    }

    private static AreaHierarchyModel CreateModel(AreaHierarchyBuildContext context, IReadOnlyDictionary<ILocalCoordinateSystemContour, Prisarix.Acad.BuildingModel.IFloorMarker> markerByContour)
    {
        // Valid nodes keep the order in which the creators produced them.
        var validNodes = context.Nodes.Where(node => !context.InvalidNodes.Contains(node)).ToList();

        // A link survives only when both its child and its parent are valid.
        var validParentByChild = context.ParentByChild
            .Where(item => !context.InvalidNodes.Contains(item.Key) && !context.InvalidNodes.Contains(item.Value))
            .ToDictionary(item => item.Key, item => item.Value);

        var childrenByParent = validParentByChild.ToLookup(item => item.Value, item => item.Key);

        foreach (var node in validNodes)
        {
            // Every valid node gets SetChildren, and leaves get an empty sequence.
            node.SetChildren(childrenByParent[node]);
        }

        var validContours = validNodes.SelectMany(x => x.PhysicalContours).ToHashSet();
        // Nesting is pruned on both sides. Keys are kept only for valid contours, and each list
        // keeps only valid nested contours.
        var nestedContoursByContour = context.NestedContoursByContour
            .Where(x => validContours.Contains(x.Key))
            .ToDictionary(
                x => x.Key,
                x => (IReadOnlyList<ILocalCoordinateSystemContour>)x.Value.Where(validContours.Contains).ToList());

        var validMarkerByContour = markerByContour
            .Where(x => validContours.Contains(x.Key))
            .ToDictionary(x => x.Key, x => x.Value);

        // Roots are the valid nodes that do not appear as a child in any valid link.
        return new AreaHierarchyModel(
            validNodes.Where(node => !validParentByChild.ContainsKey(node)),
            new ContourNesting(nestedContoursByContour),
            validMarkerByContour);
    }
}
