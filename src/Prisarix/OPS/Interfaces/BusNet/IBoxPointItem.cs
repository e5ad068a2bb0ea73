using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;

namespace Prisarix.OPS.Interfaces.BusNet;

/// <summary>
/// A bus point inside a box, tied to both its entering contact group and its next contact group.
/// </summary>
public interface IBoxPointItem : IPointItem
{
    IOpsBusBox BusBox { get; }

    /// <summary>
    /// Контактная группа ящика, к которому подключен текущий выход
    /// </summary>
    IOpsBoxContactGroup? NextContactGroup { get; }

    /// <summary>
    /// Null when the point is not attached to a contact group of the box.
    /// </summary>
    IOpsBoxContactGroup? ContactGroup { get; }

    /// <summary>
    /// Gives the point by which the bus comes back for the given device.
    /// </summary>
    IPointItem GetReturnWay(IOpsDevice opsDevice);
}
