/*
 * Forwards to the router service's ChangeTube operation, with the heating pipe-setting picker
 * supplying the settings. The command keeps no state of its own beyond the two injected services.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Heating.Nets.PipeSettings;
using Prisarix.Piping.Common.PipeSettings;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand()]
    public sealed class ChangeTube : ICadCommand
    {
        private readonly IPipeRouterService _pipeRouterService;
        private readonly IPipeSettingPickerHt _pipeSettingPickerHt;

        public ChangeTube(IPipeRouterService pipeRouterService, IPipeSettingPickerHt pipeSettingPickerHt)
        {
            _pipeRouterService = pipeRouterService;
            _pipeSettingPickerHt = pipeSettingPickerHt;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";
        public string Name => "HT_CHANGE_TUBE";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ACAD_CMD;

        public void Invoke()
        {
            _pipeRouterService.ChangeTube(_pipeSettingPickerHt);
        }
    }
}
