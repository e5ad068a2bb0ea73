/*
 * Tracks whether a project is open by listening to project events: opening or creating a project
 * sets the flag, and the start of closing clears it.
 */
using Prisarix.Studio.Core.Events;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.Core.Solution.Projects
{
    [Component]
    public sealed class ProjectStateService : IProjectStateService
    {
        public ProjectStateService(IProjectEvents projectEvents)
        {
            Guard.ThrowIf.Argument.IsNull(projectEvents, nameof(projectEvents));
            projectEvents.ProjectOpened += _ => SetProjectOpened();
            projectEvents.ProjectCreated += _ => SetProjectOpened();
            // Cleared on the closing event rather than after close, so the flag already reads
            // false while the close is in progress.
            projectEvents.ProjectClosing += _ => SetProjectClosed();
        }

        public bool IsProjectOpened { get; private set; }

        private void SetProjectOpened()
        {
            IsProjectOpened = true;
        }

        private void SetProjectClosed()
        {
            IsProjectOpened = false;
        }
    }
}
