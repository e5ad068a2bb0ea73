/*
 * Marks a project tree row, keyed by TreeRowKey, that carries a ControllerPlace.
 */
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

public interface IControllerPlaceRow : IProjectRow, IKeyedRow<TreeRowKey>
{
    ControllerPlace ControllerPlace { get; }
}
