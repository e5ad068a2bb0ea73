namespace Prisarix.Acad;

/// <summary>
/// DotCross is 0 and is the default value.
/// </summary>
public enum DotFieldMode
{
    DotCross,
    DotFillSquare,
    DotFillRect,

    // Members the callers name beyond the ones above.
    FixedSymmetry,
    Intensity,

    // The sound map's modes: a field over a polygon, and a legend grid laid out by columns.
    Poly,
    ByColumns
}
