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
    Inside = RIGHT,
    Left = LEFT,
    Right = RIGHT,

    // A trace drawn forward (its flow runs from its first point) or backward; the outputs of a
    // heating collector stand one way or the other (feed first or return first).
    Direct = LEFT,
    Backward = RIGHT,
    Horizontal = LEFT,
    Vertical = RIGHT,

    // The wire traces' names: a trace in its normal direction, or turned the other way.
    scsnorm = LEFT,
    scsother = RIGHT,
    // The side a wall lies on from a trace's turn: a clockwise turn is to the right.
    Clockwise = RIGHT,
    CounterClockwise = LEFT
}
