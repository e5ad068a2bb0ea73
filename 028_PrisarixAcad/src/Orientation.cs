using System;

namespace Prisarix.Acad;

/// <summary>
/// Orientation for extension threads of a connector.
/// </summary>
[Flags]
public enum Orientation
{
    LEFT,
    RIGHT,
    Up,

    // Other names the callers give to the same orientations.
    Outside = LEFT,
    Inside = RIGHT
}
