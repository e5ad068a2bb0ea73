/*
 * The command named SCS_MARK_MGR runs the SCS update service's Update modally. The class only
 * validates and holds that service.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Common.Guard;

namespace Prisarix.SCS.AddIn.CadCommand
{
    [CadCommand]
    public sealed class MarkWizard : ICadCommand
    {
        private readonly IScsUpdateService _scsUpdateService;

        public MarkWizard(IScsUpdateService scsUpdateService)
        {
            // A null service is rejected at construction, so Invoke needs no check.
            Guard.ThrowIf.Argument.IsNull(scsUpdateService, nameof(scsUpdateService));

            _scsUpdateService = scsUpdateService;
        }

        public string Group => "CWP_SCS_TOOLBAR_CMDS";

        public string Name => "SCS_MARK_MGR";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke()
        {
            _scsUpdateService.Update();
        }
    }
}
