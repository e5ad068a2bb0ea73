/*
 * Groups the project model, editor dialogs and selection into one record with value equality.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    internal sealed record CommandServices(
        AsuProjectModel Model,
        IEditorDialogs Dialogs,
        IEditorSelection Selection);
}
