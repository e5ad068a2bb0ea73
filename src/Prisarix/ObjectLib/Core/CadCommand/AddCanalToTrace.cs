/*
 * Registers the modal command CW_ADD_CANAL_TO_TRACE in the CWP_EL_TOOLBAR_CMDS group. The command
 * forwards to the trace manager reactor's AddCanalToTrace. It does so only after the acad
 * service's isModalSpaceOfCurrentDoc check passes.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;

namespace Prisarix.ObjectLib.Core.CadCommand
{
    [CadCommand]
    public sealed class AddCanalToTrace : ICadCommand
    {
        private readonly IAcadArxService _acadArxService;
        private readonly ICaeErrorMessages _caeErrorMessages;
        private readonly IScsTraceManagerReactor _scsTraceManagerReactor;


        /// <summary>
        /// All three dependencies are required. A null argument throws before any field is
        /// assigned.
        /// </summary>
        public AddCanalToTrace(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IScsTraceManagerReactor scsTraceManagerReactor)
        {
            Guard.ThrowIf.Argument.IsNull(scsTraceManagerReactor);
            Guard.ThrowIf.Argument.IsNull(caeErrorMessages);
            Guard.ThrowIf.Argument.IsNull(acadArxService);

            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _scsTraceManagerReactor = scsTraceManagerReactor;
        }

        public string Group => "CWP_EL_TOOLBAR_CMDS";

        public string Name => "CW_ADD_CANAL_TO_TRACE";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke()
        {
            // The space check runs first, so a failed check never reaches the reactor. The user
            // sees NotModalSpaceError instead, and nothing is drawn.
            if (!_acadArxService.isModalSpaceOfCurrentDoc())
            {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }

            _scsTraceManagerReactor.AddCanalToTrace();
        }
    }
}
