namespace Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

/// <summary>
/// One signal of a drop put on a port of a device.
/// </summary>
/// <param name="Signal">The signal.</param>
/// <param name="Host">The device the port is of.</param>
/// <param name="PortId">The id of the port.</param>
public readonly record struct DropMove<S, H>(S Signal, H Host, int PortId);
