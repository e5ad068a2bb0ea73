/*
 * Named group of project checks whose title and description, like those of ProjectCheck, are
 * resolved from enum keys on each read. The params checks are copied into an immutable array at
 * construction, so later changes to the caller's array do not reach the group.
 */
namespace Prisarix.ASU.ProjectEditor.Shell.Checks
{
    public sealed class ProjectCheckGroup
    {
        private readonly System.Enum _title;
        private readonly System.Enum _description;

        public ProjectCheckGroup(
            System.Enum title,
            System.Enum description,
            params ProjectCheck[] checks)
        {
            Guard.ThrowIf.Argument.IsNull(title);
            Guard.ThrowIf.Argument.IsNull(description);
            // A null checks array throws, but a call with no checks gives an empty group.
            Guard.ThrowIf.Argument.IsNull(checks);

            _title = title;
            _description = description;
            this.Checks = System.Collections.Immutable
                .ImmutableArray.ToImmutableArray(checks);
        }

        public System.String Title
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get => Prisarix.Platform.Localization.LocalizationManager.Localize(_title);
        }

        public System.String Description
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get => Prisarix.Platform.Localization.LocalizationManager.Localize(_description);
        }

        public System.Collections.Immutable.ImmutableArray<ProjectCheck> Checks
        {
            get;
        }
    }
}
