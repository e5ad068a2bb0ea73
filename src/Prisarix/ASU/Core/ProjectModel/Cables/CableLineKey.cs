using System;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
/// Names a square of the connection square: the equipment end
/// wears the owner and the position, not an id of its own.
/// </summary>
public readonly record struct CableLineKey(
    ProjectRowKey Owner, int UnitId, int PortId)
{
    /// <summary>
    /// The base device's single square.
    /// </summary>
    public static CableLineKey OfPort(DbAsuCabinetDevice device, int portId)
    {
        Guard.ThrowIf.Argument.IsNull(device, nameof(device));
        // Cabinet devices have no units, so the unit is always zero.
        return new CableLineKey(device.Key(), 0, portId);
    }

    /// <summary>
    /// A node's one of its applied units' squares.
    /// </summary>
    public static CableLineKey OfPort(
        DbAsuNodeInstance node,
        DbAsuNodeTemplateUnit unit,
        int portId)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
        return new CableLineKey(node.Key(), unit.UnitId, portId);
    }

    /// <summary>
    /// A network's end read back against the square.
    /// </summary>
    /// <remarks>
    /// A network key without a cabinet device id names a node and
    /// one of its units; otherwise it names the cabinet device.
    /// </remarks>
    public static CableLineKey OfPort(LinkEnd port)
    {
        var (device, owner, unit) = port.Device;
        // A zero cabinet device id marks a node end; its unit is kept, while a device end gets
        // unit zero so keys match Of.
        return device == 0
            ? new CableLineKey(new ProjectRowKey(typeof(DbAsuNodeInstance), owner),
                               unit, port.SlotId)
            : new CableLineKey(new ProjectRowKey(typeof(DbAsuCabinetDevice), device),
                               0, port.SlotId);
    }

    /// <summary>
    /// The row's own square.
    /// </summary>
    /// <remarks>
    /// A row wears either a cabinet device or a node's one of its
    /// units at a position; a row with neither has no square.
    /// </remarks>
    internal static CableLineKey? Of(DbAsuCableLine row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        // Device is checked first; a row holding both is keyed by its device and its unit is
        // ignored.
        return row switch
        {
            { Device: { } device } => OfPort(device, row.PortId),
            { Node: { } node }     => new CableLineKey(node.Key(), row.UnitId, row.PortId),
            _                      => null
        };
    }

    /// <summary>
    /// Points a row at this square's owner, or null when the owner
    /// is not found in the tree.
    /// </summary>
    internal Action<DbAsuCableLine>? OwnerIn(ProjectTree tree)
    {
        Guard.ThrowIf.Argument.IsNull(tree, nameof(tree));

        var (owner, unitId, portId) = this;
        var id = owner.Id;
        // Owners are looked up by id in the current tree; a device or node absent there yields
        // null, and the caller deletes the core.
        if (owner.Table == typeof(DbAsuCabinetDevice))
        {
            if (tree.Devices.FirstOrDefault(x => x.DbId == id) is not { } device)
                return null;

            // The returned assigner writes only the owner side and position; clearing the other
            // side is the caller's duty.
            return row =>
            {
                row.Device = device;
                row.PortId = portId;
            };
        }

        if (owner.Table == typeof(DbAsuNodeInstance) &&
            tree.Nodes.FirstOrDefault(x => x.DbId == id) is { } node)
        {
            return row =>
            {
                row.Node = node;
                row.UnitId = unitId;
                row.PortId = portId;
            };
        }

        // A key of any other table has no owner.
        return null;
    }
}
