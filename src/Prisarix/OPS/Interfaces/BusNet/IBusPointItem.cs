using System.Collections.Generic;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Interfaces.BusNet;

/// <summary>
/// A point on the bus that exposes the boxes attached at it.
/// </summary>
public interface IBusPointItem : IPointItem
{
    IEnumerable<IBoxPointItem> Boxes { get; }

    /// <summary>
    /// слот, если точка - выход из ящика
    /// записывается, если ящик только слот приёма
    /// </summary>
    IOpsSlotSocket? SlotSocket
    {
        // Settable so the slot can be assigned after the point is built; null means the point is
        // not a box output.
        set;
        get;
    }
}
