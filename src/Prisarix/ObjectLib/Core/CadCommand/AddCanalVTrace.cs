/*
 * Registers the modal command CW_ADD_CANAL_VTRACE in the CWP_EL_TOOLBAR_CMDS group. It passes
 * control to the reactor's AddCanalVTrace after the isModalSpaceOfCurrentDoc check.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;

namespace Prisarix.ObjectLib.Core.CadCommand
{
    [CadCommand]
    public sealed class AddCanalVTrace : ICadCommand
    {
        private readonly IAcadArxService _acadArxService;
        private readonly ICaeErrorMessages _caeErrorMessages;
        private readonly IScsTraceManagerReactor _scsTraceManagerReactor;

        /// <summary>
        /// Dependencies are stored exactly as given.
        /// </summary>
        public AddCanalVTrace(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IScsTraceManagerReactor scsTraceManagerReactor)
        {
            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _scsTraceManagerReactor = scsTraceManagerReactor;
        }

        public string Group => "CWP_EL_TOOLBAR_CMDS";

        public string Name => "CW_ADD_CANAL_VTRACE";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke()
        {
            // A failed space check ends the command after NotModalSpaceError, before the reactor
            // is touched.
            if (!_acadArxService.isModalSpaceOfCurrentDoc())
            {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }

            _scsTraceManagerReactor.AddCanalVTrace();
        }
    }
}
