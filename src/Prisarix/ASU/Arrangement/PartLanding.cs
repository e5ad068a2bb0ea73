namespace Prisarix.ASU.Arrangement;

/// <summary>
/// Where a part lands: its bounds, optional X and Y lines, and whether it fits.
/// </summary>
public readonly record struct PartLanding(PlateRect Bounds, double? LineX, double? LineY, bool Fits = true);
