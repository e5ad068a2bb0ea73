/*
 * Checks on what a project row may hold, based on which role interface the row implements. Each
 * check returns false for a row without the matching interface, or when its container, cabinet or
 * signal target is null, so callers need no type tests.
 */
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    public static class ProjectRowExtensions
    {
        public static System.Boolean CanHold(this IProjectRow row, SystemElementKind kind)
        {
            Guard.ThrowIf.Argument.IsNull(row);

            // The element kind decides through CanPlace, tested against the kind of the row's
            // container.
            if (row is IElementRow { Container: { } container })
            {
                return kind.CanPlace(container.Kind);
            }
            return false;
        }

        public static System.Boolean CanHoldNodes(this IProjectRow row)
        {
            Guard.ThrowIf.Argument.IsNull(row);

            if (row is IElementRow { Container: { } container })
            {
                return container.Kind.CanHoldNodes();
            }
            return false;
        }

        public static System.Boolean CanHoldControllers(this IProjectRow row)
        {
            Guard.ThrowIf.Argument.IsNull(row);

            return row is ICabinetRow { Cabinet: not null };
        }

        public static CwColor CabinetTextColor(this IProjectRow row, CwColor color)
        {
            Guard.ThrowIf.Argument.IsNull(row);

            // Rows without a signal target are drawn in dim gray, whatever colour is passed in.
            return row is not ISignalTargetRow { SignalTarget: not null }
                ? CwColors.DimGray
                : color;
        }
    }
}
