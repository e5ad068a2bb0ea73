namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

using System.Collections.Immutable;
using System.Linq;
using static Prisarix.Common.Guard.ThrowIf;

/// <summary>
/// The rows hanging on one controller's trunk: its nodes, then each
/// line with its devices - the cabinet's own, with the joint cables on
/// their stubs, and the ones reached over joints from the other
/// cabinets, seen as devices on the lines they feed.
/// </summary>
internal sealed class FieldRows
{
    private readonly RowWidths _widths;
    private readonly ImmutableArray<CabinetLink> _spilled;

    public FieldRows(RowWidths widths,
                     ImmutableArray<CabinetLink> spilled)
    {
        Argument.IsNull(widths);

        _widths = widths;
        _spilled = spilled;
    }

    public double BoxFor(string title)
    {
        Argument.IsNull(title);

        return _widths.BoxFor(title);
    }

    public ImmutableArray<LinkRow> Of(StructuralPart part)
    {
        Argument.IsNull(part);

        // Joints spilled from other cabinets are added to the part's own peers, seen from this
        // part's side.
        var links = part.Peers.AddRange(_spilled
                                           .Where(link => link.Joins(part))
                                           .Select(link => link.SeenFrom(part)));
        // A joint on a slot with no bus of its own still needs a bus row; Distinct keeps two
        // joints on one slot on a single new bus.
        var extra = links.Select(peer => peer.Slot)
                         .Distinct()
                         .Where(slot => part.Buses.All(bus => bus.Port != slot))
                         .Select(slot => new BusLink(slot, []));

        var rows = ImmutableArray.CreateBuilder<LinkRow>();

        // Nodes always come before the buses, whatever order the buses take.
        rows.AddRange(part.Nodes.Select(link => new NodeRow(link, _widths)));

        foreach (var bus in part.Buses.Concat(extra))
        {
            var header = new BusRow(bus, _widths);

            rows.Add(header);
            // A bus's own devices come first, then the joints on its port, each turned into a
            // device named by the peer cabinet, with the peer's slot as its address.
            rows.AddRange(
                bus.Devices.Concat(links.Where(peer => peer.Slot == bus.Port)
                                        .Select(peer => new BusDevice(peer.PeerSlot,
                                                                      peer.Peer)
                                        {
                                            Cable = peer.Cable,
                                        }))
                   .Select(device => new DeviceRow(device, header, _widths)));
        }

        return rows.ToImmutable();
    }
}
