namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// A controller unit of a node, together with the modules attached to it.
/// </summary>
public sealed class NodeController
{
    /// <summary>
    /// Unit, device, signals, connectors and totals are read from this layout on each access. Only
    /// the position, fill and modules are fixed at construction.
    /// </summary>
    private readonly ControllerLayout<DeviceConnection, DbAsuNodeTemplateUnit> _layout;

    /// <summary>
    /// Initializes a node controller unit of the node.
    /// </summary>
    public NodeController(
        DbAsuNodeInstance node,
        ControllerLayout<DeviceConnection, DbAsuNodeTemplateUnit> layout,
        string cabinetPosition,
        MarkingMasks masks)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(layout);
        Guard.ThrowIf.Argument.IsNull(cabinetPosition);
        Guard.ThrowIf.Argument.IsNull(masks);

        Node = node;
        _layout = layout;
        // The unit's position has to be set before the fill, because the fill marking is built
        // from the cabinet position and this value.
        Position = masks.NodeDevice(node.InstanceName, Unit.Position);
        Fill = ControllerFill.Of(layout.Fill, masks.MarkingOf(cabinetPosition, Position));
        // Every module shares the node, cabinet position and masks of its controller, so its
        // markings follow the same scheme.
        Modules = layout.Modules.Select(module => new NodeModule(node, module, cabinetPosition, masks))
            .ToImmutableArray();
    }

    /// <summary>
    /// Gets the node the unit makes part of.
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
    /// Gets the unit's device.
    /// </summary>
    public IDbObject Device => _layout.Device;

    /// <summary>
    /// Gets the signals offered by the unit's device.
    /// </summary>
    public ImmutableArray<DeviceConnection> Signals => _layout.Signals;

    /// <summary>
    /// Gets the unit's controller ports with their markings.
    /// </summary>
    public ControllerFill Fill { get; }

    /// <summary>
    /// Gets the modules attached to the unit.
    /// </summary>
    public ImmutableArray<NodeModule> Modules { get; }

    /// <summary>
    /// Gets the connectors of the unit.
    /// </summary>
    public ImmutableArray<Connector> Connectors => _layout.Connectors;

    /// <summary>
    /// Gets the combined capacity of the unit's ports.
    /// </summary>
    public int TotalCapacity => _layout.TotalCapacity;

    /// <summary>
    /// Gets the number of addresses taken on the unit's ports.
    /// </summary>
    public int TotalUsed => _layout.TotalUsed;

    /// <summary>
    /// Gets the unused capacity of the unit's ports.
    /// </summary>
    public int TotalFree => _layout.TotalFree;

    /// <summary>
    /// Gets the modules attached to the given controller port.
    /// </summary>
    public ImmutableArray<NodeModule> ModulesOn(ControllerPort port)
    {
        Guard.ThrowIf.Argument.IsNull(port);

        // A module with no host port is never matched. Matching compares the host port's train id
        // with the controller port's id.
        return Modules.Where(module => module.HostPort?.TrainId == port.Id).ToImmutableArray();
    }
}
