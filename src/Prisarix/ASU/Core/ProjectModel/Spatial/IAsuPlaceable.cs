using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>
/// An object of the ASU project that stands on a plan: a device of a node, a cabinet or an action device.
/// </summary>
public interface IAsuPlaceable : IPlaceable
{
    /// <summary>
    /// The signal connections the object brings onto the plan.
    /// </summary>
    ImmutableArray<DeviceConnection> Connections { get; }

    /// <summary>
    /// Hands the object's own row to the matching method of <paramref name="visitor"/>.
    /// </summary>
    T Accept<T>(IAsuPlaceableVisitor<T> visitor);
}
