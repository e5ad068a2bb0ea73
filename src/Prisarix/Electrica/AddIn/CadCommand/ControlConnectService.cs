/*
 * A modal command, EL_CONTROL_CONNECT_SRV in the CWP_EL_TOOLBAR_CMDS group, that opens the wizard
 * of the injected IScsControlCableMaster and does nothing else.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.SCS;
using System;

namespace Prisarix.Electrica.AddIn.CadCommand {
    /// <summary>
    /// Команда для подключания АУ к СУ
    /// </summary>
    [CadCommand]
    public sealed class ControlConnectService : ICadCommand {
        private readonly IScsControlCableMaster _scsControlCableMaster;

        #region ICadCommand

        public ControlConnectService(IScsControlCableMaster scsControlCableMaster) {
            _scsControlCableMaster = scsControlCableMaster;
        }

        public string Group => "CWP_EL_TOOLBAR_CMDS";

        public string Name => "EL_CONTROL_CONNECT_SRV";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke() {
            // No selection is read or passed here; the wizard is shown with no arguments.
            _scsControlCableMaster.ShowWizard();
        }

        #endregion ICadCommand
    }
}
