namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>
/// A signal tied to a port of a device by the project: the port's id and the signal's place among the signals of the
/// port.
/// </summary>
/// <param name="Signal">The signal.</param>
/// <param name="PortId">The id of the port (the train id of the device's connection).</param>
/// <param name="SortOrder">The signal's place on the port.</param>
public readonly record struct PortLink<S>(S Signal, int PortId, int SortOrder);
