using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.OPS.Db.DbTables.DbDevices;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Tree-row naming for cabinet things: the controller group, its modules,
/// each device, and the places a connection can land, the controller port
/// or the module connector.
/// </summary>
public static class CabinetRowKeys
{
    /// <summary>The row of a cabinet's controller group.</summary>
    public static TreeRowKey Of(NodeController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
        return new TreeRowKey(controller.Node.Key(), controller.Unit.UnitId, new ProjectRowKey(typeof(DbOpsController), 0));
    }

    /// <summary>The row of a cabinet's module.</summary>
    public static TreeRowKey Of(NodeModule module)
    {
        Guard.ThrowIf.Argument.IsNull(module, nameof(module));
        return new TreeRowKey(module.Node.Key(), module.Unit.UnitId, new ProjectRowKey(typeof(NodeModule), 0));
    }

    /// <summary>The row of the <paramref name="device"/> mounted in a cabinet.</summary>
    public static TreeRowKey Of(MountedDevice device) => new(device.Node.Key(), device.Unit.UnitId, new ProjectRowKey(typeof(MountedDevice), 0));

    /// <summary>Names one controller port of the row of its part.</summary>
    public static TreeRowKey OnPort(this TreeRowKey key, ControllerPort port)
    {
        Guard.ThrowIf.Argument.IsNull(port, nameof(port));
        // Only the detail changes, so the port row keeps the node and unit of the part row it
        // extends.
        return key with { Detail = new ProjectRowKey(typeof(ControllerPort), port.Id) };
    }

    /// <summary>Names the connector a connection ends at, within the row of its device.</summary>
    public static TreeRowKey OnConnector(this TreeRowKey key, Connector connector)
        => key with { Detail = new ProjectRowKey(typeof(Connector), connector.Connection.TrainId) };

    /// <summary>
    /// The tree row a connection sits in once it is placed in a part: the part's
    /// port row when its port is not shared, the signal's own row when it is.
    /// </summary>
    internal static TreeRowKey OfPlaced(ControllerPart part, ControllerPort port, DeviceConnection signal)
    {
        Guard.ThrowIf.Argument.IsNull(part, nameof(part));
        Guard.ThrowIf.Argument.IsNull(port, nameof(port));
        // A port that takes many signals has no single row per signal, so the signal's own row
        // stands in; a single-signal port is named by the part's port row.
        return !port.TakesMany ? part.Key.OnPort(port) : SignalRowKeys.Of(signal);
    }

    /// <summary>
    /// The row of the first of <paramref name="signals"/> that has a place in this cabinet layout:
    /// the controller port it takes, or its own row when it waits unplaced or in the black box.
    /// </summary>
    internal static TreeRowKey? OfFirst(CabinetLayout layout, ImmutableArray<DeviceConnection> signals)
    {
        Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));
        // Parts from every controller are flattened once here so each signal is searched across
        // all of them without rebuilding the list.
        var parts = CabinetController.Of(layout).SelectMany(controller => controller.Parts).ToImmutableArray();
        // Signals are tried in their given order; the first that resolves wins, and null comes
        // back when none has a place, including when the array is empty.
        return signals.Select(signal => OfSignal(parts, layout.BlackBox, signal)).FirstOrDefault(row => row is not null);
    }

    private static TreeRowKey? OfSignal(System.Collections.Immutable.ImmutableArray<ControllerPart> parts, BlackBox blackBox, DeviceConnection signal)
    {
        foreach (var part in parts)
        {
            // A taken port comes first: a signal placed on a port never falls through to the
            // unplaced or black-box checks.
            var port = part.Fill.PortOf(signal.Key);
            if (port is not null)
                return OfPlaced(part, port, signal);
        }
        // A signal not on any port still has a row if some part lists it as unplaced or the black
        // box holds it waiting; otherwise it is not in this layout at all.
        var untaken = parts.Any(part => part.Fill.Types.Any(type => type.Unplaced.Any(unplaced => unplaced.Key == signal.Key)))
            || blackBox.Waiting.Any(waiting => waiting.Key == signal.Key);
        return untaken ? SignalRowKeys.Of(signal) : null;
    }
}
