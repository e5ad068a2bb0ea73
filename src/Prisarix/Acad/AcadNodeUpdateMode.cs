using System;

namespace Prisarix.Acad;

/// <summary>
/// Flags that can be combined, e.g. Mode2D | Mode3D gives 3.
/// </summary>
[Flags]
public enum AcadNodeUpdateMode
{
    Mode2D = 1,
    Mode3D = 1 << 1,

    // Other names the callers give to the same modes.
    DrawItem = Mode2D,
    DrawItem3D = Mode3D,
    Self = Mode2D | Mode3D
}
