using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Impl.Devices;

/// <summary>
/// Interactive picking of values that property-grid menus of plan objects set.
/// </summary>
internal static class CadNodePropertyHelpers
{
    /// <summary>
    /// Asks the user for a supporting point of the object <paramref name="node"/>, with a rubber band from its
    /// area position, and gives that point as a vector from the area position (the form of a supporting vector).
    /// </summary>
    /// <param name="node">Object whose supporting point is picked.</param>
    /// <param name="selection">Interactive selection service.</param>
    /// <param name="prompt">Prompt shown to the user.</param>
    /// <returns>The vector to the picked point; null when the user cancelled the pick.</returns>
    public static Point3d? GetSupAPointBase(IAreaObject node, IScaledSelectionService selection, string prompt)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(selection);

        var basePoint = node.AreaPosition;
        if (selection.SelectUserPoint(basePoint, out var picked, prompt ?? string.Empty) != ErrCode.Success)
        {
            return null;
        }

        return picked - basePoint;
    }
}
