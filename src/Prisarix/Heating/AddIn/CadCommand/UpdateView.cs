/*
 * Exposes a CAD command that calls UpdateView on the injected service. It sits in the same toolbar
 * group as the stand-pipe numbering command.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Heating.Nets.Module.Ifaces;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand]
    public sealed class UpdateView : ICadCommand
    {
        private readonly ITbUpdateViewService _tbUpdateViewService;

        public UpdateView(ITbUpdateViewService tbUpdateViewService)
        {
            // A null service fails at construction, so Invoke needs no check.
            Guard.ThrowIf.Argument.IsNull(tbUpdateViewService, nameof(tbUpdateViewService));

            _tbUpdateViewService = tbUpdateViewService;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";

        public string Name => "HT_UPDATE_VIEW";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.ByObjectCommands;

        public void Invoke() => _tbUpdateViewService.UpdateView();
    }
}
