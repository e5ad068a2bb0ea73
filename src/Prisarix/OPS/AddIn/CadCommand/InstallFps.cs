/*
 * Runs sensor installation as a modal command: it checks that the current document is in modal
 * space, reads the install distance quant from the project settings, wraps it in a Quantizer and
 * passes that to the sensor installer service. The error-message service is used only for the
 * modal-space failure. The project settings service supplies the quant value on every call, so a
 * change to project settings takes effect on the next invocation.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.Common.Guard;
using Prisarix.OPS.SensorInstaller;

namespace Prisarix.OPS.AddIn.CadCommand
{
    /// <summary>
    /// Команда установки извещателей.
    /// </summary>
    [CadCommand]
    public sealed class InstallFps : ICadCommand
    {
        private readonly IAcadArxService _acadArxService;
        private readonly ICaeErrorMessages _caeErrorMessages;
        private readonly IOpsSensorInstallerService _opsSensorInstallerService;
        private readonly IOpsProjectSettingsService _opsProjectSettingService;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public InstallFps(
            IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages,
            IOpsSensorInstallerService opsSensorInstallerService, IOpsProjectSettingsService opsProjectSettingService)
        {
            Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            Guard.ThrowIf.Argument.IsNull(caeErrorMessages, nameof(caeErrorMessages));
            Guard.ThrowIf.Argument.IsNull(opsSensorInstallerService, nameof(opsSensorInstallerService));
            Guard.ThrowIf.Argument.IsNull(opsProjectSettingService, nameof(opsProjectSettingService));

            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _opsSensorInstallerService = opsSensorInstallerService;
            _opsProjectSettingService = opsProjectSettingService;
        }

        /// <summary>
        /// .Net
        /// </summary>
        public string Group => "CWP_EL_TOOLBAR_CMDS";

        /// <summary>
        /// .Net
        /// </summary>
        public string Name => "OPS_INST_FPS";

        /// <summary>
        /// .Net
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ModalCommand;

        /// <summary>
        /// .Net
        /// </summary>
        public void Invoke()
        {
            if (!_acadArxService.isModalSpaceOfCurrentDoc())
            {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }
            // The null-conditional chain yields null when the settings container or its common
            // settings are absent, as well as when the quant itself is unset; for example, with no
            // container loaded quantSize is null and the guard below stops the command before any
            // Quantizer is built.
            double? quantSize = _opsProjectSettingService.ProjectSettingContainer?.CommonProjectSettings?.InstallDistanceQuant;
            Guard.ThrowIf.Variable.IsNull(quantSize, nameof(quantSize));

            var quantizer = new Quantizer(quantSize.Value);
            _opsSensorInstallerService.InstallSensors(quantizer);
        }
    }
}
