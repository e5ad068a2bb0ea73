using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>
/// Reads an <see cref="IAsuPlaceable"/> by its kind.
/// </summary>
public interface IAsuPlaceableVisitor<out T>
{
    /// <summary>
    /// A device: the unit <paramref name="unit"/> of the node <paramref name="node"/>.
    /// </summary>
    T Device(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit);

    /// <summary>
    /// A cabinet.
    /// </summary>
    T Cabinet(DbAsuCabinet cabinet);

    /// <summary>
    /// The device of the action <paramref name="action"/> that the signal <paramref name="signal"/> drives.
    /// </summary>
    T Action(DbAsuSignalAction action, DeviceConnection signal);
}
