/*
 * Marks a project tree row, keyed by TreeRowKey, whose LinkEnd may be null.
 */
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

public interface ILinkEndRow : IProjectRow, IKeyedRow<TreeRowKey>
{
    LinkEnd? LinkEnd { get; }
}
