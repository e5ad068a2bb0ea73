/*
 * Computes, for each contour in a hierarchy selection, a transform that places it relative to the
 * selection's root node. The constructor indexes the model into lookup tables that the later
 * recursion reads: contour to node, child node to parent node, and contour to geometric parent
 * contours. Calculate walks the selected contours and builds each transform from a parent
 * contour's transform, from a sibling copy's placement, or from a special alignment rule,
 * memoizing results per contour. Warnings gathered along the way are returned with the transform
 * map, or with a null map after the first contour that cannot be placed.
 */
namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.ContourTransforms;

using System;
using System.Collections.Generic;
using System.Linq;
using global::Evos.Api.Model.Output;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

internal sealed class HierarchyContourTransformationsCalculator
{
    private readonly bool _useFloorAbsoluteHeight;
    private readonly HierarchySelection _selection;
    private readonly HashSet<ILocalCoordinateSystemContour> _selectedContours;
    private readonly IReadOnlyDictionary<ILocalCoordinateSystemContour, IFloorMarker> _markerByContour;

    private readonly Dictionary<ILocalCoordinateSystemContour, AreaHierarchyNode> _nodesByContour = [];
    /// <summary>
    /// Maps each child node to the node it hangs under. Root nodes have no entry, which
    /// CalculateContour treats as not reachable from the selection root.
    /// </summary>
    private readonly Dictionary<AreaHierarchyNode, AreaHierarchyNode> _parentNodeByChildNode = [];
    /// <summary>
    /// Holds only nestings where the geometric parent contour belongs to the child's logical parent
    /// node; a contour may have several such parents.
    /// </summary>
    private readonly Dictionary<ILocalCoordinateSystemContour, List<ILocalCoordinateSystemContour>> _parentContoursByContour = [];
    /// <summary>
    /// Memo of computed transforms. Null results are stored too (Matrix3d is a reference type
    /// here), so a contour that failed once is not recomputed.
    /// </summary>
    private readonly Dictionary<ILocalCoordinateSystemContour, Matrix3d> _transformsByContour = [];
    /// <summary>
    /// Shared across all calculation steps, so warnings added deep in the recursion end up in
    /// whichever result Calculate returns.
    /// </summary>
    private readonly List<OperationOutputEntry> _diagnostics = [];

    public HierarchyContourTransformationsCalculator(
        AreaHierarchyModel model,
        HierarchySelection selection,
        ContourNesting nestedContoursByContour,
        IReadOnlyDictionary<ILocalCoordinateSystemContour, IFloorMarker> markerByContour,
        bool useFloorAbsoluteHeight = true)
    {
        Guard.ThrowIf.Argument.IsNull(selection);
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(markerByContour);
        Guard.ThrowIf.Argument.IsNull(nestedContoursByContour);

        _useFloorAbsoluteHeight = useFloorAbsoluteHeight;
        _selection = selection;
        _markerByContour = markerByContour;
        // Flattened set of all selected contours, used to try selected contours first when several
        // candidates exist.
        _selectedContours = selection.ContoursByNode.Values.SelectMany(contours => contours).ToHashSet();

        foreach (var rootNode in model.Items)
        {
            IndexNode(rootNode);
        }

        // Must run after the node index is built, because it looks up nodes by contour.
        IndexParentContours(nestedContoursByContour);
    }

    /// <summary>
    /// Recursive depth-first walk; Add throws if a contour appears under two nodes or a node is
    /// reached twice.
    /// </summary>
    private void IndexNode(AreaHierarchyNode node)
    {
        foreach (var contour in node.PhysicalContours)
        {
            _nodesByContour.Add(contour, node);
        }

        foreach (var child in node.Children)
        {
            _parentNodeByChildNode.Add(child, node);
            IndexNode(child);
        }
    }

    private void IndexParentContours(ContourNesting nestedContoursByContour)
    {
        foreach (var (parentContour, childContours) in nestedContoursByContour)
        {
            // The indexer throws if the nesting mentions a contour that is not in the model.
            var parentNode = _nodesByContour[parentContour];

            foreach (var childContour in childContours)
            {
                var childNode = _nodesByContour[childContour];

                // Geometric nesting is ignored unless it agrees with the hierarchy: contour B
                // nested in contour A is kept only if B's node is a direct child of A's node.
                if (!_parentNodeByChildNode.TryGetValue(childNode, out var actualParentNode)
                    || actualParentNode != parentNode)
                {
                    continue;
                }

                _parentContoursByContour
                    .GetOrAdd(childContour, () => [])
                    .Add(parentContour);
            }
        }
    }

    /// <summary>
    /// Fails fast: the first contour whose transform is null produces an error and stops the loop,
    /// so later contours are not evaluated.
    /// </summary>
    public OperationResult<IReadOnlyDictionary<ILocalCoordinateSystemContour, Matrix3d>> Calculate()
    {
        var transformsByContour = new Dictionary<ILocalCoordinateSystemContour, Matrix3d>();

        foreach (var contours in _selection.ContoursByNode.Values)
        {
            foreach (var contour in contours)
            {
                var transform = GetContourTransform(contour);

                if (transform == null)
                {
                    _diagnostics.Report(
                        CreateDiagnosticPayload(
                            string.Format(
                                LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НеУдалосьОпределитьПоложениеОтносительноВыбранногоКорня__0__),
                                HierarchyDisplayNames.GetDisplayName(_nodesByContour[contour])),
                            [contour]),
                        OutputLevel.Error);

                    // The result carries the error plus any warnings gathered so far, with a null
                    // value.
                    return _diagnostics.ToOperationResult<IReadOnlyDictionary<ILocalCoordinateSystemContour, Matrix3d>>(null);
                }

                transformsByContour.Add(contour, transform);
            }
        }

        return _diagnostics.ToOperationResult(
            (IReadOnlyDictionary<ILocalCoordinateSystemContour, Matrix3d>)transformsByContour);
    }

    /// <summary>
    /// Memoizing entry point used both by Calculate and by the recursive parent lookups, so shared
    /// ancestors are computed once.
    /// </summary>
    private Matrix3d? GetContourTransform(ILocalCoordinateSystemContour contour)
    {
        if (_transformsByContour.TryGetValue(contour, out var transform))
        {
            return transform;
        }

        transform = CalculateContour(contour);
        _transformsByContour.Add(contour, transform);

        return transform;
    }

    /// <summary>
    /// Tries these sources in order: the selection root itself, geometric parent contours, sibling
    /// copies, then logical-parent alignment. A node without a parent node that is not the root
    /// cannot be placed.
    /// </summary>
    private Matrix3d? CalculateContour(ILocalCoordinateSystemContour contour)
    {
        var node = _nodesByContour[contour];
        var marker = _markerByContour[contour];

        // With absolute heights disabled, only the marker's ZeroLevel lifts the contour.
        var ownHeight = _useFloorAbsoluteHeight
            ? ContourHeightRules.GetHeight(contour)
            : 0d;
        var ownTransform = CreateOwnTransform(marker, ownHeight);

        if (node == _selection.Root)
        {
            return ownTransform;
        }

        if (!_parentNodeByChildNode.TryGetValue(node, out var parentNode))
        {
            return null;
        }

        if (_parentContoursByContour.TryGetValue(contour, out var parentContours))
        {
            foreach (var parentContour in parentContours)
            {
                var transform = CalculateThroughParent(parentContour, marker, ownTransform);

                if (transform != null)
                {
                    return transform;
                }
            }

            // When geometric parents exist but none of them can be placed, copies and logical
            // alignment are not tried.
            return null;
        }

        // Reached only for contours without an accepted geometric parent.
        var copyTransform = CalculateThroughCopy(contour, node, ownTransform);

        if (copyTransform != null)
        {
            return copyTransform;
        }

        if (SpecialAlignmentRules.CanAlignWithoutGeometry(node))
        {
            return AlignWithLogicalParent(parentNode, ownTransform);
        }

        return null;
    }

    private Matrix3d? CalculateThroughParent(
        ILocalCoordinateSystemContour parentContour,
        IFloorMarker marker,
        Matrix3d ownTransform)
    {
        var parentTransform = GetContourTransform(parentContour);

        if (parentTransform == null)
        {
            return null;
        }

        // Composes the parent's transform with a translation back to this contour's marker
        // position in XY, then with the contour's own transform.
        return parentTransform * MoveToMarkerXy(marker) * ownTransform;
    }

    private Matrix3d? AlignWithLogicalParent(
        AreaHierarchyNode parentNode,
        Matrix3d ownTransform)
    {
        // A root node without physical contours offers nothing to align to, so the contour keeps
        // its own transform.
        if (parentNode.PhysicalContours.Count == 0 && parentNode == _selection.Root)
        {
            return ownTransform;
        }

        // OrderByDescending on a bool puts selected contours (true) before unselected ones; the
        // first parent contour that can be placed wins.
        foreach (var parentContour in parentNode.PhysicalContours
            .OrderByDescending(_selectedContours.Contains))
        {
            var parentTransform = GetContourTransform(parentContour);

            if (parentTransform == null)
            {
                continue;
            }

            var parentMarker = _markerByContour[parentContour];

            return SpecialAlignmentRules.AlignWithParent(
                ownTransform,
                parentTransform,
                parentMarker);
        }

        // Also reached when a non-root parent has no physical contours.
        return null;
    }

    /// <summary>
    /// Treats the other physical contours of the same node as copies: if a copy has a placed
    /// geometric parent, this contour reuses that copy's placement.
    /// </summary>
    private Matrix3d? CalculateThroughCopy(
        ILocalCoordinateSystemContour contour,
        AreaHierarchyNode node,
        Matrix3d ownTransform)
    {
        Matrix3d? copyTransform = null;
        ILocalCoordinateSystemContour? copyParentContour = null;
        var conflictingCopiesParentContours = new List<ILocalCoordinateSystemContour>();

        // Selected siblings come first, so a selected copy's placement takes precedence over an
        // unselected one.
        foreach (var siblingContour in node.PhysicalContours.OrderByDescending(_selectedContours.Contains))
        {
            if (siblingContour == contour)
            {
                continue;
            }

            if (!_parentContoursByContour.TryGetValue(siblingContour, out var parentContours))
            {
                continue;
            }

            foreach (var parentContour in parentContours)
            {
                var parentTransform = GetContourTransform(parentContour);

                if (parentTransform == null)
                {
                    continue;
                }

                // Unlike CalculateThroughParent, the sibling's own transform is not included; this
                // contour's ownTransform is appended at the end.
                var candidateTransform = parentTransform * MoveToMarkerXy(_markerByContour[siblingContour]);

                if (copyTransform == null)
                {
                    copyTransform = candidateTransform;
                    copyParentContour = siblingContour;
                    continue;
                }

                // Each parent contour whose placement differs from the first accepted one records
                // its sibling, so a sibling can be listed more than once.
                if (copyTransform != candidateTransform)
                {
                    conflictingCopiesParentContours.Add(siblingContour);
                }
            }
        }

        if (copyTransform == null || copyParentContour == null)
        {
            return null;
        }

        // Conflicts only produce a warning; the first candidate is still used.
        if (conflictingCopiesParentContours.Count > 0)
        {
            _diagnostics.Report(
                CreateDiagnosticPayload(
                    string.Format(
                        LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.КопииКонтураПо_разномуРасположеныОтносительноРодителя__0__),
                        HierarchyDisplayNames.GetDisplayName(node)),
                    new[] { contour, copyParentContour }.Concat(conflictingCopiesParentContours)),
                OutputLevel.Warning);
        }

        return copyTransform * ownTransform;
    }

    /// <summary>
    /// Example: a marker at (5, 3) with UGO rotation vector (0, 1), ZeroLevel 2 and ownHeight 3
    /// gives a translation by (-5, -3, 0), a rotation of Atan2(1, 0) = π/2 about the Z axis through
    /// the origin, and a lift of 5 along Z.
    /// </summary>
    private static Matrix3d CreateOwnTransform(IFloorMarker marker, double ownHeight)
    {
        var markerPosition = marker.AreaPosition;
        var rotation = marker.GetUgoRotation();
        var angle = Math.Atan2(rotation.Y, rotation.X);

        var heightTransform = Matrix3d.CreateTranslation(
            new Point3d(0, 0, marker.ZeroLevel + ownHeight));

        var rotationTransform = Matrix3d.CreateRotation(
            angle,
            Point3d.AxeZ,
            default(Point3d));

        var markerXyTransform = Matrix3d.CreateTranslation(
            new Point3d(-markerPosition.X, -markerPosition.Y, 0));

        // Composed as height * rotation * marker offset.
        return heightTransform * rotationTransform * markerXyTransform;
    }

    /// <summary>
    /// Inverse of the XY offset in CreateOwnTransform; Z is left unchanged.
    /// </summary>
    private static Matrix3d MoveToMarkerXy(IAreaObject marker)
    {
        var point = marker.AreaPosition;
        return Matrix3d.CreateTranslation(new Point3d(point.X, point.Y, 0));
    }

    /// <summary>
    /// Reports contours by their AcId, tagged with this class as the source.
    /// </summary>
    private static AreaHierarchyDiagnosticPayload CreateDiagnosticPayload(
        string message,
        IEnumerable<ILocalCoordinateSystemContour> contours)
    {
        return new AreaHierarchyDiagnosticPayload(
            typeof(HierarchyContourTransformationsCalculator),
            message,
            contours.Select(contour => contour.AcId));
    }
}
