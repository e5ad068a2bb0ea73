namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// The size of a plate a device sits on.
/// </summary>
public readonly record struct PlateSize(double Width, double Height);
