namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// A device located in a mounting unit of a cabinet.
/// </summary>
/// <param name="Node">The node the unit belongs to.</param>
/// <param name="UnitIndex">The zero-based index of the device's unit.</param>
/// <param name="Unit">The unit of the node's template.</param>
public readonly record struct MountedDevice(DbAsuNodeInstance Node, int UnitIndex, DbAsuNodeTemplateUnit Unit)
{
    /// <summary>
    /// Gets the unit's device.
    /// </summary>
    public IDbObject Device => Node.DeviceOf(Unit);

    /// <summary>
    /// Gets the device tag by the project marking masks.
    /// </summary>
    public string TagBy(MarkingMasks masks)
    {
        // Masks are checked here because the tag is built from them together with the node, the
        // unit and its index.
        Guard.ThrowIf.Argument.IsNull(masks);

        // The unit index is passed so that devices of repeated units in one node get distinct
        // tags.
        return DeviceConnection.DeviceTagOf(masks, Node, Unit, UnitIndex);
    }

    /// <summary>
    /// Gets the model key of the unit's device.
    /// </summary>
    public DeviceKey Key => new(Node.DbId, Unit.UnitId);
}
