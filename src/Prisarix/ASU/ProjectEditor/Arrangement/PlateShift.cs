namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Смещение в системе плиты.
/// </summary>
public readonly record struct PlateShift(double Dx, double Dy);
