namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
///     One building column.
/// </summary>
public sealed record LevelBuilding(int Index, string Name, string Section)
{
    /// <summary>
    ///     Origin.
    /// </summary>
    public BuildingOrigin Origin { get; init; }
}
