namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>
/// A signal placed on a port, with the address it takes there.
/// </summary>
/// <param name="Signal">The signal.</param>
/// <param name="Address">The address on a port that takes many signals; empty on a port of one signal, or when no
/// address was left for the signal.</param>
/// <param name="LacksAddress">Whether the port takes many signals and no address was left for this one.</param>
public readonly record struct PortSignal<S>(S Signal, string Address, bool LacksAddress);
