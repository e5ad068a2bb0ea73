namespace Prisarix.ASU.Arrangement;

/// <summary>
/// The size of the plate inside the cabinet.
/// </summary>
public readonly record struct PlateSize(double Width, double Height);
