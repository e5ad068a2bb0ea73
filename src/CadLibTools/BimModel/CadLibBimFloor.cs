namespace CadLibTools.BimModel;

/// <summary>
/// One floor of the model and the place in the CAD library's BIM structure its objects go to:
/// a building, a floor of that building and a system.
/// </summary>
public sealed class CadLibBimFloor
{
    public CadLibBimFloor(string floor)
    {
        Floor = floor ?? string.Empty;
    }

    /// <summary>
    /// The name of the model floor.
    /// </summary>
    public string Floor { get; }

    /// <summary>
    /// The building of the database; empty links the floor's objects to no building.
    /// </summary>
    public string CadLibBuilding { get; set; } = string.Empty;

    /// <summary>
    /// The floor of the database building; empty links the objects to no floor.
    /// </summary>
    public string CadLibFloor { get; set; } = string.Empty;

    /// <summary>
    /// The system of the database building; empty links the objects to no system.
    /// </summary>
    public string CadLibSystem { get; set; } = string.Empty;
}
