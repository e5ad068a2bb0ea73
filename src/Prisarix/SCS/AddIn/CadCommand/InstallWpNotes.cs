/*
 * A modal command filed under the CWP_EL_TOOLBAR_CMDS group and limited by attribute to project
 * plans. Invoking it delegates all work to the Wp note install service.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.Common.Guard;

namespace Prisarix.SCS.AddIn.CadCommand
{
    [CadCommand]
    [InvokeOnlyOnProjectPlan]
    public sealed class InstallWpNotes : ICadCommand
    {
        private readonly IScsWpNoteInstallService _scsWpNoteInstallService;

        public InstallWpNotes(IScsWpNoteInstallService scsWpNoteInstallService)
        {
            // A null service is rejected here, so Invoke can call the field directly.
            Guard.ThrowIf.Argument.IsNull(scsWpNoteInstallService, nameof(scsWpNoteInstallService));

            _scsWpNoteInstallService = scsWpNoteInstallService;
        }

        public string Group => "CWP_EL_TOOLBAR_CMDS";

        public string Name => "SCS_INSTALL_WP_NOTES";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke()
        {
            _scsWpNoteInstallService.InstallWpNotes();
        }
    }
}
