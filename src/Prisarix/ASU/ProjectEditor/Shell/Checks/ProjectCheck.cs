/*
 * Describes one project check by a string id, plus a title and a description kept as enum keys.
 * The keys are localized through LocalizationManager on each read rather than at construction.
 */
namespace Prisarix.ASU.ProjectEditor.Shell.Checks
{
    public sealed class ProjectCheck
    {
        private readonly System.Enum _title;
        private readonly System.Enum _description;

        public ProjectCheck(System.String id, System.Enum title, System.Enum description)
        {
            // All three arguments are required, and a null one throws before any field is set.
            Guard.ThrowIf.Argument.IsNull(id);
            Guard.ThrowIf.Argument.IsNull(title);
            Guard.ThrowIf.Argument.IsNull(description);

            this.Id = id;
            _title = title;
            _description = description;
        }

        public System.String Id { get; }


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
    }
}
