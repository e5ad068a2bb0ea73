/*
 * Ties UserExperienceService to studio startup and project lifetime. Once startup ends it sends
 * data and starts a session, and it keeps the service's project GUID in step with the open
 * project. HookEvents does nothing while automated tests or export tests are active. It has to run
 * before StartEnded is raised for the session start to happen, and calling it twice subscribes
 * every handler twice.
 */
using Prisarix.Platform.UserExperience;
using Prisarix.Studio.Core;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE
{
    [Component]
    public sealed class UserExperienceServiceSessionStarterService : IUserExperienceServiceSessionStarterService
    {
        private readonly Acad.IAutoRunTestService _autoRunTestService;
        private readonly Acad.IAutoRunEvosExportService _autoRunEvosExportService;

        public UserExperienceServiceSessionStarterService(
            Acad.IAutoRunTestService autoRunTestService,
            Acad.IAutoRunEvosExportService autoRunEvosExportService)
        {
            _autoRunTestService = autoRunTestService;
            _autoRunEvosExportService = autoRunEvosExportService;
        }

        public void HookEvents()
        {
            if (_autoRunTestService.IsActiveAutoTests || _autoRunEvosExportService.IsActiveEvosAutoTests)
            {
                return;
            }
            Startup.StartEnded += StartSession;
            // Creating and opening a project share one handler, since both just set the current
            // project GUID.
            Startup.Studio.Events.ProjectEvents.ProjectCreated += ProjectEvents_ProjectOpened;
            Startup.Studio.Events.ProjectEvents.ProjectOpened += ProjectEvents_ProjectOpened;
            Startup.Studio.Events.ProjectEvents.ProjectClosing += ProjectEvents_ProjectClosing;
        }

        private void ProjectEvents_ProjectClosing(Prisarix.Studio.Solution.IProject project)
        {
            // Closing any project resets the GUID to Guid.Empty.
            UserExperienceService.SetProjectGuid(System.Guid.Empty);
        }

        private void ProjectEvents_ProjectOpened(Prisarix.Studio.Solution.IProject project)
        {
            // A project whose object is not a CaeProject also yields Guid.Empty.
            UserExperienceService.SetProjectGuid((((IObjectProvider<object>)project).Object as Project.CaeProject)?.Guid ?? System.Guid.Empty);
        }

        public void StartSession(object obj, System.EventArgs eventArgs)
        {
            UserExperienceService.Send();
            UserExperienceService.StartSession();
        }

    }
}
