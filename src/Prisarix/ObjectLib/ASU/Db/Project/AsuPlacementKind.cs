namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// What a placement in a cabinet puts there.
/// </summary>
public enum AsuPlacementKind
{
    /// <summary>A device of the cabinet, of a node or of an action.</summary>
    Device = 0,
    /// <summary>A mounting rail.</summary>
    Rail = 1,
    /// <summary>A wiring duct.</summary>
    Duct = 2,
    /// <summary>A placement cleared from the cabinet: it stands nowhere and counts for nothing.</summary>
    Cleared = 3,
}
