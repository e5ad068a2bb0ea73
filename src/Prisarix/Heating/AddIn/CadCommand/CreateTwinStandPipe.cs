/*
 * Starts twin stand-pipe creation only when isModalSpaceOfCurrentDoc reports true for the current
 * document; otherwise it reports the error through the error-message service and returns. Unlike
 * the add-twin command, which calls the service's instant variant with a default spacing and then
 * shows property pages, this one calls the parameterless CreateTwinStandPipe and does nothing
 * afterwards.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using System;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand()]
    public sealed class CreateTwinStandPipe : ICadCommand
    {
        private readonly IAcadArxService _acadArxService;
        private readonly ICaeErrorMessages _caeErrorMessages;
        private readonly IHtTwinStandPipeService _htTwinStandPipeService;

        public CreateTwinStandPipe(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IHtTwinStandPipeService htTwinStandPipeService)
        {
            Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            Guard.ThrowIf.Argument.IsNull(caeErrorMessages, nameof(caeErrorMessages));
            Guard.ThrowIf.Argument.IsNull(htTwinStandPipeService, nameof(htTwinStandPipeService));
            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _htTwinStandPipeService = htTwinStandPipeService;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";
        public string Name => "HT_CREATE_TWIN_STANDPIPE";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ACAD_CMD;

        public void Invoke()
        {
            // The check runs before the service is reached, so no creation is attempted when it
            // fails.
            if (!_acadArxService.isModalSpaceOfCurrentDoc())
            {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }

            _htTwinStandPipeService.CreateTwinStandPipe();
        }
    }
}
