namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

/// <summary>
/// A module occupying a run of panel slots starting at SlotNumber.
/// </summary>
public interface IPortModule
{
    int PortsCount { get; }

    int SlotNumber { get; set; }

    /// <summary>
    /// Slots the module occupies; usually one slot per port. A body here would be a default
    /// interface implementation, which the net48 runtime does not support.
    /// </summary>
    int OccupiedSlotsCount { get; }
}
