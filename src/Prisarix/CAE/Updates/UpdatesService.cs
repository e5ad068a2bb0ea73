/*
 * Runs an automatic update check once studio startup ends. The constructor subscribes AutoUpdate
 * to Startup.StartEnded. The handler checks for updates only when the product language is Ru and
 * neither automated tests nor export tests are active. The check itself is CheckUpdates(true).
 */
using Prisarix.Platform.Application;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.CAE.Updates
{
    [Component(AutoActivate = true)]
    public sealed class UpdatesService
    {
        private readonly Acad.IAutoRunTestService _autoRunTestService;
        private readonly IUpdateChecker _updateChecker;
        private readonly Acad.IAutoRunEvosExportService _autoRunEvosExportService;
        private readonly Acad.IGlobVarsService _globVarsService;

        /// <inheritdoc />
        public UpdatesService(Acad.IAutoRunTestService autoRunTestService,
            IUpdateChecker updateChecker,
            Acad.IGlobVarsService globVarsService,
            Acad.IAutoRunEvosExportService autoRunEvosExportService)
        {
            Guard.ThrowIf.Argument.IsNull(globVarsService);
            Guard.ThrowIf.Argument.IsNull(autoRunTestService);
            Guard.ThrowIf.Argument.IsNull(updateChecker);
            _autoRunTestService = autoRunTestService;
            _updateChecker = updateChecker;
            _globVarsService = globVarsService;
            _autoRunEvosExportService = autoRunEvosExportService;
            // The subscription happens at construction, so the check only runs if this service
            // exists before StartEnded is raised.
            Startup.StartEnded += AutoUpdate;
        }

        private void AutoUpdate(object obj, System.EventArgs eventArgs)
        {
            // Every language other than Ru skips the check entirely.
            if (_globVarsService.Language != ProductLanguage.Ru)
            {
                return;
            }
            if (_autoRunTestService.IsActiveAutoTests || _autoRunEvosExportService.IsActiveEvosAutoTests)
            {
                return;
            }
            _updateChecker.CheckUpdates(true);
        }
    }
}
