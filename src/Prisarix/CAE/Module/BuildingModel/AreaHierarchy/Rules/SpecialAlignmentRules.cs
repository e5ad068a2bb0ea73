/*
 * Holds the special alignment rules for child nodes: only floor nodes may be aligned without
 * geometry, and AlignWithParent places a contour relative to its parent's floor marker.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;

/// <summary>
/// Выполняет обязанность по особым выравниваниям дочерних узлов иерархии.
/// </summary>
internal static class SpecialAlignmentRules
{
    public static bool CanAlignWithoutGeometry(this AreaHierarchyNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        return node is FloorNode;
    }

    public static Matrix3d AlignWithParent(Matrix3d contourTransform, Matrix3d parentTransform, IFloorMarker parentMarker)
    {
        Guard.ThrowIf.Argument.IsNull(contourTransform, nameof(contourTransform));
        Guard.ThrowIf.Argument.IsNull(parentTransform, nameof(parentTransform));
        Guard.ThrowIf.Argument.IsNull(parentMarker, nameof(parentMarker));
        // Only the marker's planar position is used; a marker at (10, 5, 3) gives a translation of
        // (10, 5, 0).
        var markerPositionTransform = Matrix3d.CreateTranslation(new(parentMarker.AreaPosition.X, parentMarker.AreaPosition.Y, 0));
        // Matrix products are not commutative, so the order parent, marker offset, contour must
        // stay as written.
        return parentTransform * markerPositionTransform * contourTransform;
    }
}
