using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Cad.Rooms;

/// <summary>
/// Gets the outline of a room from the user.
/// </summary>
public interface IRoomOutlinePicker
{
    /// <summary>
    /// The outline of the closed area around a point the user picks; null when cancelled or when
    /// there is no closed area there.
    /// </summary>
    ImmutableArray<PlanPoint>? PickInside(string prompt);

    /// <summary>
    /// An outline the user draws point by point; null when cancelled.
    /// </summary>
    ImmutableArray<PlanPoint>? Draw();
}
