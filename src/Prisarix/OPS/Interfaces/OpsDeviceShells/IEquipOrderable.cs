using Prisarix.Acad;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells;

/// <summary>
/// A device that the equipment order form lists: the user picks one of these devices and the order is
/// made for the devices connected to it.
/// </summary>
public interface IEquipOrderable : IAcadObject
{
}
