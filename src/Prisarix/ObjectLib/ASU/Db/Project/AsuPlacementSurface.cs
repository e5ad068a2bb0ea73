namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// The side of a cabinet a placement stands on.
/// </summary>
public enum AsuPlacementSurface
{
    /// <summary>The main side: the mounting plate, or the rack field of a rack.</summary>
    Main = 0,
    /// <summary>The mounting plate.</summary>
    Plate = 1,
    /// <summary>The inner side of the door.</summary>
    Door = 2,
    /// <summary>The front of the cabinet.</summary>
    Front = 3,
    /// <summary>The field of a 19-inch rack.</summary>
    Rack = 4,
    /// <summary>The field of a 19-inch rack; the same side as <see cref="Rack"/>.</summary>
    RACK = Rack,
}
