using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Links;

public sealed partial class DeviceNetwork
{
    /// <summary>
    /// The device of the network under <paramref name="device"/>; null when the network has no such device.
    /// </summary>
    public NetworkDevice? Find(NetworkKey device) =>
        _devices.TryGetValue(device, out var found) ? found : null;

    /// <summary>
    /// The links that end at the interface or port <paramref name="slotId"/> of <paramref name="device"/>, in the
    /// order of the network's links; empty when none does.
    /// </summary>
    public ImmutableArray<NetworkLink> LinksAt(NetworkKey device, int slotId) =>
        _linksAt.TryGetValue(new LinkEnd(device, slotId), out var links) ? links : ImmutableArray<NetworkLink>.Empty;

    /// <summary>How many links end at <paramref name="end"/>.</summary>
    private int Taken(LinkEnd end) => LinksAt(end.Device, end.SlotId).Length;
}
