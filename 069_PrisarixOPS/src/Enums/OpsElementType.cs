namespace Prisarix.OPS.Enums;

/// <summary>
/// UGO type codes of the room-level alarm elements that are stored in the drawing (the fire zone of a room
/// and the territory contour of the evacuation journal). The values are the codes written with the
/// objects, so they must stay unique among the UGO codes of the alarm system (5001-5075 are taken by the
/// devices) and must not change once drawings hold them.
/// </summary>
public enum OpsElementType
{
    /// <summary>
    /// Territory contour of the evacuation journal (false area).
    /// </summary>
    FalseAreaInJournalUve = 5080,

    /// <summary>
    /// Fire zone of a room.
    /// </summary>
    ListСещ = 5081
}
