namespace Prisarix.OPS.Enums;

/// <summary>
/// UGO type codes of the room-level alarm elements that are stored in the drawing (the fire zone of a room
/// and the extension of the territory contour). The values are the type identifiers that
/// <see cref="OpsDevices"/> gives these elements, so they must not change once drawings hold them.
/// </summary>
public enum OpsElementType
{
    /// <summary>
    /// Territory contour of the evacuation journal (false area).
    /// </summary>
    FalseAreaInJournalUve = OpsDevices.BimTerritoryContourExtension,

    /// <summary>
    /// Fire zone of a room.
    /// </summary>
    ListСещ = OpsDevices.RoomFireZone
}
