/*
 * Registers a dialog-type CAD command that, when invoked, first asks the ARX service whether the
 * current document is in modal space and only then hands control to the installer's InstallSca.
 * Otherwise it shows the not-modal-space error and does nothing else. All three services are
 * injected once through the constructor and held for the command's lifetime.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.Common.Guard;

namespace Prisarix.OPS.AddIn.CadCommand
{
    /// <summary>
    /// Команда установки СКА устройств.
    /// </summary>
    [CadCommand]
    public sealed class AddScaDevices : ICadCommand
    {
        private readonly IAcadArxService _acadArxService;
        private readonly IOpsScaInstaller _opsScaInstaller;
        private readonly ICaeErrorMessages _caeErrorMessages;

        /// <summary>
        /// .ctor
        /// </summary>
        public AddScaDevices(IAcadArxService acadArxService, IOpsScaInstaller opsScaInstaller, ICaeErrorMessages caeErrorMessages)
        {
            Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            Guard.ThrowIf.Argument.IsNull(opsScaInstaller, nameof(opsScaInstaller));
            Guard.ThrowIf.Argument.IsNull(caeErrorMessages, nameof(caeErrorMessages));

            _acadArxService = acadArxService;
            _opsScaInstaller = opsScaInstaller;
            _caeErrorMessages = caeErrorMessages;
        }

        /// <summary>
        /// .Net
        /// </summary>
        public string Group => "CWP_OPS_TOOLBAR_CMDS";

        public string Name => "OPS_ADD_SCA_DEVICES";

        /// <summary>
        /// .Net
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.Dialog;

        /// <summary>
        /// Установка СКА устройств.
        /// </summary>
        public void Invoke()
        {
            // The modal-space check comes first so that InstallSca is never reached from another
            // space; the early return leaves the drawing untouched after the error message.
            if (!_acadArxService.isModalSpaceOfCurrentDoc())
            {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }

            _opsScaInstaller.InstallSca();
        }
    }
}
