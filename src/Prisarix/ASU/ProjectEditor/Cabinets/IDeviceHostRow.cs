/*
 * Marks a project tree row, keyed by TreeRowKey, that carries a DeviceHost.
 */
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

public interface IDeviceHostRow : IProjectRow, IKeyedRow<TreeRowKey>
{
    DeviceHost DeviceHost { get; }
}
