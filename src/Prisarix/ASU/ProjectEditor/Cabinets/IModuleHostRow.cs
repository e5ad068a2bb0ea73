/*
 * Marks a project tree row, keyed by TreeRowKey, that exposes a module place through IModulePlace.
 */
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

public interface IModuleHostRow : IProjectRow, IKeyedRow<TreeRowKey>
{
    IModulePlace ModulePlace { get; }
}
