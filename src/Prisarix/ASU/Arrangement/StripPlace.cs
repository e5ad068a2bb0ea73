namespace Prisarix.ASU.Arrangement;

/// <summary>
/// Where one strip stands and the unit it mounts from, as a surface says it.
/// </summary>
public readonly record struct StripPlace(double X, double Y, int RackUnit);
