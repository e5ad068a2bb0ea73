using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

internal sealed partial class CableLines
{
    /// <summary>
    /// The point of a placed cabinet; null for a cabinet the layout does not hold.
    /// </summary>
    private CablePoint? CabinetPoint(DbAsuCabinet Cabinet)
        => _cabinets.TryGetValue(Cabinet.DbId, out var Entry) ? Entry.Place : null;

    /// <summary>
    /// The length set by hand for a span; nothing set when the span has no row.
    /// </summary>
    private ManualCableLength ManualOf(CableSpanKey Key)
        => _cableRows.TryGetValue(Key, out var Row)
            ? new ManualCableLength(Row.Length, Row.LengthFixed)
            : default;

    /// <summary>
    /// The line of one port: it leaves the cabinet and runs from device to device, first to the devices whose
    /// signals the port holds, in the port's order, then to the devices linked at the port. A port whose connection
    /// type keeps no journal, or with nothing on it, has no line.
    /// </summary>
    private CableLine? PortLine(CablePoint Cabinet, PortOwner Owner, ControllerPort Port)
    {
        if (CableJournal.Of(Port.Type) is not { } Journal)
        {
            return null;
        }

        var Key = Owner.KeyOf(Port.Id);
        var Spans = ImmutableArray.CreateBuilder<CableSpan>();
        var At = Cabinet;

        // A device with several signals on the port is walked to once, by its first signal.
        foreach (var Signal in Port.Signals.Select(Placed => Placed.Signal).GroupBy(Signal => Signal.DeviceKey)
                     .Select(Device => Device.First()))
        {
            At = Step(Spans, CableSpanKey.OfSignal(Signal.Key), At, DevicePoint(Signal));
        }

        foreach (var (Row, Device) in _links[Key])
        {
            if (_linkedDevices.TryGetValue(Device, out var There))
            {
                At = Step(Spans, CableSpanKey.OfLink(Row), At, There);
            }
        }

        if (Spans.Count == 0)
        {
            return null;
        }

        _lineRows.TryGetValue(Key, out var LineRow);
        var Masks = _layout.Masks;
        // A marking given to the row by hand wins over the mask.
        var Marking = LineRow is { Marking: { } Own } && Own.Trim().Length > 0
            ? Own.Trim()
            : Masks.CableLine(Port.Marking, Owner.Marking, Port.Label);
        var Head = new CableLineHead(Marking, TitleOf(Owner.Marking, Owner.Device, Port.Label), Journal);

        return new CableLine(Key, Head, LineRow?.CatalogObject!, Spans.ToImmutable(), Masks)
        {
            InSpecification = LineRow is null || !LineRow.ExcludedFromSpecification
        };
    }

    /// <summary>
    /// Where the device of a signal stands: the cabinet it is mounted in, its own place on a plan, the cabinet of its
    /// node when it is installed in a cabinet, or else its own place still unplaced.
    /// </summary>
    private CablePoint DevicePoint(DeviceConnection Signal)
    {
        if (MountedPoint(Signal.DeviceKey) is { } Mounted)
        {
            return Mounted;
        }

        if (PlaceOf(Signal.Node, Signal.Unit) is { } Placed)
        {
            return Placed;
        }

        if (Signal.Unit is IInstalledFieldDevice { Installation: var Installation } && !Installation.IsOnSite()
            && CabinetOf(Signal.Node) is { } InCabinet)
        {
            return InCabinet;
        }

        // An end with no place gets its own key, so routing reports it as not placed rather than
        // losing the span.
        return new CablePoint(AsuSpatialKeys.Of(Signal.Node, Signal.Unit), Signal.DeviceTagBy(_layout.Masks),
            Signal.Node.Element);
    }
}
