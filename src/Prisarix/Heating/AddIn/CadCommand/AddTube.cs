/*
 * Starts pipe routing through the router service, with the heating pipe-setting picker supplying
 * the settings. The false flag is the only thing that sets it apart from the draw-from command,
 * which makes the same AddPipe call with true.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Heating.Nets.PipeSettings;
using Prisarix.Piping.Common.PipeSettings;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand()]
    public sealed class AddTube : ICadCommand
    {
        private readonly IPipeRouterService _pipeRouterService;
        private readonly IPipeSettingPickerHt _pipeSettingPickerHt;

        public AddTube(IPipeRouterService pipeRouterService, IPipeSettingPickerHt pipeSettingPickerHt)
        {
            _pipeRouterService = pipeRouterService;
            _pipeSettingPickerHt = pipeSettingPickerHt;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";
        public string Name => "HT_ADDTUBE";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ACAD_CMD;

        public void Invoke()
        {
           _pipeRouterService.AddPipe(_pipeSettingPickerHt, false);
        }
    }
}
