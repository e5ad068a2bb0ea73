/*
 * Registers the modal command CW_ADD_CANAL_TRACE in the CWP_EL_TOOLBAR_CMDS group. It calls the
 * trace manager reactor's AddCanalTrace once the isModalSpaceOfCurrentDoc check passes.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;

namespace Prisarix.ObjectLib.Core.CadCommand
{
    [CadCommand]
    public sealed class AddCanalTrace : ICadCommand
    {
        private readonly IAcadArxService _acadArxService;
        private readonly ICaeErrorMessages _caeErrorMessages;
        private readonly IScsTraceManagerReactor _scsTraceManagerReactor;

        /// <summary>
        /// Each dependency is null-checked before any field is assigned, so a partly built command
        /// cannot exist.
        /// </summary>
        public AddCanalTrace(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IScsTraceManagerReactor scsTraceManagerReactor)
        {
            Guard.ThrowIf.Argument.IsNull(scsTraceManagerReactor);
            Guard.ThrowIf.Argument.IsNull(caeErrorMessages);
            Guard.ThrowIf.Argument.IsNull(acadArxService);

            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _scsTraceManagerReactor = scsTraceManagerReactor;
        }

        public string Group => "CWP_EL_TOOLBAR_CMDS";

        public string Name => "CW_ADD_CANAL_TRACE";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke()
        {
            // When the current document fails the isModalSpaceOfCurrentDoc check, the error is
            // shown and the method returns without calling the reactor.
            if (!_acadArxService.isModalSpaceOfCurrentDoc())
            {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }

            _scsTraceManagerReactor.AddCanalTrace();
        }
    }
}
