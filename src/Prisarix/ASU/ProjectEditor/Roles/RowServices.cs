/*
 * Groups the project model, editor dialogs and command menu into one record with value equality.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    public sealed record RowServices(
        AsuProjectModel Model,
        IEditorDialogs Dialogs,
        CommandMenu Menu);
}
