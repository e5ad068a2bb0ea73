namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// A level (floor) to choose from, with its elevation and height.
/// </summary>
public sealed record LevelChoice(int? LevelId, string Name, double Elevation, double Height);
