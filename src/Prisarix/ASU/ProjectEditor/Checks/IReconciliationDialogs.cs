/*
 * Adds an IO table pick to the editor dialogs that returns a nullable string.
 */
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Shell.Checks;

namespace Prisarix.ASU.ProjectEditor.Checks;

public interface IReconciliationDialogs : IEditorDialogs
{
    string? PickIoTable();
}
