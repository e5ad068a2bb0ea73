using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Links;

/// <summary>
/// Names a device on the network: a cabinet device by its row id, or a node instance by its
/// row id together with the unit id.
/// </summary>
public readonly record struct NetworkKey(int DeviceId, int NodeId, int UnitId)
{
    /// <summary>
    /// A zero node and unit id mark this key as a cabinet device.
    /// </summary>
    public static NetworkKey Of(DbAsuCabinetDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        return new NetworkKey(device.DbId, 0, 0);
    }

    public static NetworkKey Of(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(unit);

        // A zero device id marks this key as a node; a unit id of zero would still compare as a
        // distinct key.
        return new NetworkKey(0, node.DbId, unit.UnitId);
    }
}
