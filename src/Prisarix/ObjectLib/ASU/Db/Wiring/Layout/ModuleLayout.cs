using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

/// <summary>
/// The layout of a module hung on a controller: the slot of the host it takes, and its own ports with the signals laid
/// out on them.
/// </summary>
public sealed class ModuleLayout<S, H> where S : IUnitSignal
{
    /// <summary>The layout of the module <paramref name="unit"/>.</summary>
    /// <param name="unit">The module's unit (its row).</param>
    /// <param name="device">The module's catalog device, or null when its record is no device.</param>
    /// <param name="hostPort">The host's slot the module takes; null while the module is detached.</param>
    /// <param name="fill">The module's own ports with their signals.</param>
    /// <param name="connectors">The module's connectors.</param>
    public ModuleLayout(H unit, DbOpsDevice? device, DbOpsTrainKitItem? hostPort, PortFill<S> fill,
        ImmutableArray<Connector> connectors)
    {
        Guard.ThrowIf.Argument.IsNull(fill);
        Unit = unit;
        Device = device;
        HostPort = hostPort;
        Fill = fill;
        Connectors = connectors;
    }

    /// <summary>The module's unit (its row).</summary>
    public H Unit { get; }

    /// <summary>The module's catalog device, or null.</summary>
    public DbOpsDevice? Device { get; }

    /// <summary>The host's slot the module takes; null while the module is detached.</summary>
    public DbOpsTrainKitItem? HostPort { get; }

    /// <summary>The label of <see cref="HostPort"/> on the host; empty while the module is detached.</summary>
    public string HostPortLabel => HostPort is null ? string.Empty : PortSlots.LabelOf(HostPort);

    /// <summary>Whether the module takes no slot of its host that the host offers for modules.</summary>
    public bool IsDetached => HostPort is null;

    /// <summary>
    /// Whether the module needs more channels than its slot provides: the slot's connection type gives a count of
    /// addresses and the module has more signal ports than that.
    /// </summary>
    public bool IsOverfull
    {
        get
        {
            var provided = HostPort?.ConnectionType()?.AddressCount ?? 0;
            return provided > 0 && Fill.Ports.Count(port => PortSlots.IsSignalPort(port.Slot)) > provided;
        }
    }

    /// <summary>The module's ports with their signals.</summary>
    public PortFill<S> Fill { get; }

    /// <summary>The module's connectors.</summary>
    public ImmutableArray<Connector> Connectors { get; }

    /// <summary>The signals given to the module.</summary>
    public ImmutableArray<S> Signals => Fill.Signals;

    /// <summary>Whether the module is detached, overfull, or has signals that found no room.</summary>
    public bool NeedsAttention => IsDetached || IsOverfull || Fill.Kinds.Any(kind => kind.IsOverloaded);
}
