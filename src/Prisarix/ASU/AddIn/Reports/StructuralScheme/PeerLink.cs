namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// A link on a port, seen from that port: through its slot to the other
/// cabinet's own port, which carries it onwards.
/// </summary>
public readonly record struct PeerLink(string Slot, string Peer, string PeerSlot)
{
    /// <summary>
    /// The cable of the link.
    /// </summary>
    public string Cable { get; init; } = string.Empty;
}
