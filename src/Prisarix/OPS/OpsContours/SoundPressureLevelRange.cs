namespace Prisarix.OPS.OpsContours;
#nullable disable
/// <summary>
/// Диапазон значений УЗД
/// </summary>
public readonly record struct SoundPressureLevelRange(double Minimum, double Maximum);
#nullable enable
