/*
 * Exposes a dialog-type CAD command in the OPS toolbar group whose only work is to forward Invoke
 * to the note install service injected at construction.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Common.Guard;

namespace Prisarix.OPS.AddIn.CadCommand
{
    [CadCommand]
    public sealed class InstallNotes : ICadCommand
    {
        private readonly IOpsNoteInstallService _opsNoteInstallService;

        /// <summary>
        /// .ctor
        /// </summary>
        public InstallNotes(IOpsNoteInstallService opsNoteInstallService)
        {
            Guard.ThrowIf.Argument.IsNull(opsNoteInstallService, nameof(opsNoteInstallService));
            _opsNoteInstallService = opsNoteInstallService;
        }

        /// <summary>
        /// .Net
        /// </summary>
        public string Group => "CWP_OPS_TOOLBAR_CMDS";

        /// <summary>
        /// .Net
        /// </summary>
        public string Name => "OPS_INSTALL_NOTES";

        /// <summary>
        /// .Net
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.Dialog;

        /// <summary>
        /// No modal-space check is made here, unlike the sensor and device commands; the call goes
        /// straight to the service.
        /// </summary>
        public void Invoke() =>
            _opsNoteInstallService.InstallNotes();
    }
}
