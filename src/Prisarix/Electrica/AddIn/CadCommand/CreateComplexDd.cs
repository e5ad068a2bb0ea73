/*
 * Registers a modal toolbar command that creates a complex destination device only when the
 * current document is in model space. It holds just the three injected services and hands all
 * creation work to the device service.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE;
using Prisarix.ObjectLib.ESN;
using Prisarix.Platform.Localization;
using System;

namespace Prisarix.Electrica.AddIn.CadCommand {
    /// <summary>
    /// Команда создания сложного устройства назначения
    /// </summary>
    [CadCommand]
    public sealed class CreateComplexDd : ICadCommand {
        private readonly IAcadArxService _acadArxService;
        private readonly ICaeErrorMessages _caeErrorMessages;
        private readonly IComplexDestDeviceService _complexDestDeviceService;

        /// <summary>
        /// The services are stored without null checks, so a missing service only shows up when
        /// Invoke first uses it.
        /// </summary>
        public CreateComplexDd(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IComplexDestDeviceService complexDestDeviceService) {
            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _complexDestDeviceService = complexDestDeviceService;
        }

        public string Group => "CWP_EL_TOOLBAR_CMDS";

        public string Name => "EL_CREATE_COMPLEX_DD";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        /// <summary>
        /// Needs model space, as the contour command does. Otherwise an error is shown and creation
        /// is skipped.
        /// </summary>
        public void Invoke() {
            if (!_acadArxService.isModalSpaceOfCurrentDoc()) {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }
            // Reached only after the space check passes. The service call returns nothing, so
            // there is no result to check here.
            _complexDestDeviceService.CreateComplexDd();
        }
    }
}
