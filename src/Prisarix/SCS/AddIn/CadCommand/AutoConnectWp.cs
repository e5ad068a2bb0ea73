/*
 * Registers the modal command SCS_AUTO_SORT_WP in the CWP_SCS_TOOLBAR_CMDS group. Invoking it only
 * forwards to the injected shell filler service's AutoConnectShell.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Common.Guard;

namespace Prisarix.SCS.AddIn.CadCommand
{
    [CadCommand]
    public sealed class AutoConnectWp : ICadCommand
    {
        private readonly IScsShellFillerService _scsShellFillerService;

        public AutoConnectWp(IScsShellFillerService scsShellFillerService)
        {
            // A null service is rejected here, so Invoke can call it without a check.
            Guard.ThrowIf.Argument.IsNull(scsShellFillerService, nameof(scsShellFillerService));

            _scsShellFillerService = scsShellFillerService;
        }

        public string Group => "CWP_SCS_TOOLBAR_CMDS";

        public string Name => "SCS_AUTO_SORT_WP";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke()
        {
            _scsShellFillerService.AutoConnectShell();
        }
    }
}
