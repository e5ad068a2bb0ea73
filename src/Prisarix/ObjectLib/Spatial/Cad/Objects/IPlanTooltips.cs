using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// Tooltip texts of the plan items drawn in the CAD document.
/// </summary>
public interface IPlanTooltips
{
    /// <summary>
    /// Tooltip of the plan item with the key; an empty string when there is none.
    /// </summary>
    string Of(SpatialKey key);
}
