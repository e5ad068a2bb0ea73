using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

/// <summary>
/// Where signals dropped on a device are aimed: one port, the ports of one kind, or (the default) any port that fits.
/// </summary>
/// <param name="PortId">The id of the port aimed at; 0 for no one port.</param>
/// <param name="Kind">The kind of the ports aimed at; null for ports of any kind.</param>
public readonly record struct DropAim(int PortId, PortKind? Kind)
{
    /// <summary>Aims at the port <paramref name="portId"/>; 0 aims at any port that fits.</summary>
    public static DropAim OnPort(int portId) => new(portId, null);

    /// <summary>Aims at the ports of the kind <paramref name="kind"/>.</summary>
    public static DropAim OnPortsOf(PortKind kind)
    {
        Guard.ThrowIf.Argument.IsNull(kind);
        return new DropAim(0, kind);
    }

    /// <summary>Whether the port <paramref name="port"/> of the kind <paramref name="kind"/> is aimed at.</summary>
    public bool Aims(int port, PortKind kind) => (PortId == 0 || PortId == port) && (Kind is null || Kind == kind);
}
