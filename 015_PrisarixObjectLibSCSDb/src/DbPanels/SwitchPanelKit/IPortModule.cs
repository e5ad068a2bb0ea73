namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

/// <summary>
/// A module occupying a run of panel slots starting at SlotNumber.
/// </summary>
public interface IPortModule
{
    int PortsCount { get; }

    int SlotNumber { get; set; }

    /// <summary>
    /// By default a module occupies one slot per port.
    /// </summary>
    int OccupiedSlotsCount => PortsCount;
}
