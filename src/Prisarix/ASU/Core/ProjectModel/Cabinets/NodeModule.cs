namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// A module of a node's controller unit.
/// </summary>
public sealed class NodeModule
{
    /// <summary>
    /// Unit, device, host port and status flags are read from this layout on each access. Only the
    /// position and fill are computed once.
    /// </summary>
    private readonly ModuleLayout<DeviceConnection, DbAsuNodeTemplateUnit> _layout;

    /// <summary>
    /// Initializes a node module of the node.
    /// </summary>
    public NodeModule(
        DbAsuNodeInstance node,
        ModuleLayout<DeviceConnection, DbAsuNodeTemplateUnit> layout,
        string cabinetPosition,
        MarkingMasks masks)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(layout);
        Guard.ThrowIf.Argument.IsNull(cabinetPosition);
        Guard.ThrowIf.Argument.IsNull(masks);

        Node = node;
        _layout = layout;
        // The position is computed before the fill, because the fill's marking combines the
        // cabinet position with it.
        Position = masks.NodeDevice(node.InstanceName, Unit.Position);
        Fill = ControllerFill.Of(layout.Fill, masks.MarkingOf(cabinetPosition, Position));
    }

    /// <summary>
    /// Gets the node the module's unit makes part of.
    /// </summary>
    public DbAsuNodeInstance Node { get; }

    /// <summary>
    /// Gets the unit of the node's template.
    /// </summary>
    public DbAsuNodeTemplateUnit Unit => _layout.Unit;

    /// <summary>
    /// Gets the unit marking.
    /// </summary>
    public string Position { get; }

    /// <summary>
    /// Gets the device marking addressing the unit's device.
    /// </summary>
    public string Marking => Fill.Marking;

    /// <summary>
    /// Gets the device of the module.
    /// </summary>
    public DbOpsDevice Device => _layout.Device;

    /// <summary>
    /// Gets the host port accepting the module.
    /// </summary>
    public DbOpsTrainKitItem? HostPort => _layout.HostPort;

    /// <summary>
    /// Gets the label of the host port accepting the module.
    /// </summary>
    public string HostPortLabel => _layout.HostPortLabel;

    /// <summary>
    /// Gets a value indicating whether the module is detached.
    /// </summary>
    public bool IsDetached => _layout.IsDetached;

    /// <summary>
    /// Gets a value indicating whether the module is overfull.
    /// </summary>
    public bool IsOverfull => _layout.IsOverfull;

    /// <summary>
    /// Gets the controller ports of the module with their markings.
    /// </summary>
    public ControllerFill Fill { get; }

    /// <summary>
    /// Gets the connectors of the module.
    /// </summary>
    public ImmutableArray<Connector> Connectors => _layout.Connectors;

    /// <summary>
    /// Gets a value indicating whether the module needs attention.
    /// </summary>
    public bool NeedsAttention => _layout.NeedsAttention;

    /// <summary>
    /// Gets the signals offered by the module's device.
    /// </summary>
    public ImmutableArray<DeviceConnection> Signals => _layout.Signals;
}
