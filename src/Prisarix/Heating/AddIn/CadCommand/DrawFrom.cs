/*
 * Starts pipe routing with the heating pipe-setting picker and the flag set to true, the one
 * difference from the add-tube command, which makes the same call with false. It is filed under
 * the group string also used by the fitting command.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Heating.Nets.PipeSettings;
using Prisarix.Piping.Common.PipeSettings;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand()]
    public sealed class DrawFrom : ICadCommand
    {
        private readonly IPipeRouterService _pipeRouterService;
        private readonly IPipeSettingPickerHt _pipeSettingPickerHt;

        public DrawFrom(IPipeRouterService pipeRouterService, IPipeSettingPickerHt pipeSettingPickerHt)
        {
            _pipeRouterService = pipeRouterService;
            _pipeSettingPickerHt = pipeSettingPickerHt;
        }

        public string Group => "CWP_WS_TOOLBAR_CMDS";
        public string Name => "CW_DRAW_FROM";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ACAD_CMD;

        public void Invoke()
        {
           _pipeRouterService.AddPipe(_pipeSettingPickerHt, true);
        }
    }
}
