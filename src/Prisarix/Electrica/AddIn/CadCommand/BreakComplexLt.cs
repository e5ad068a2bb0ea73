/*
 * A modal command, EL_BREAK_COMPLEX_LT in the CWP_EL_TOOLBAR_CMDS group, whose Invoke hands all
 * its work to IComplexDestDeviceService.BreakCompexLt; its only state is that injected service.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.Electrica.AddIn.CadCommand {
    /// <summary>
    /// Команда разбиения сложного устройства (LT)
    /// </summary>
    [CadCommand]
    public sealed class BreakComplexLt : ICadCommand {
        private readonly IComplexDestDeviceService _complexDestDeviceService;

        public BreakComplexLt(IComplexDestDeviceService complexDestDeviceService) {
            _complexDestDeviceService = complexDestDeviceService;
        }

        public string Group => "CWP_EL_TOOLBAR_CMDS";

        public string Name => "EL_BREAK_COMPLEX_LT";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke() {
            // The command makes no selection or space check of its own before this call.
            _complexDestDeviceService.BreakCompexLt();
        }
    }
}
