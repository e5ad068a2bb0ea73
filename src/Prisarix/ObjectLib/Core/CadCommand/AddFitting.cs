/*
 * Registers the modal command CW_ADD_FITTING in the CWP_TOOLBAR_CMDS group, unlike the canal
 * commands in CWP_EL_TOOLBAR_CMDS. It asks the fitting installer to place fittings on the plan
 * once the space check passes.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.Core.CadCommand
{
    [CadCommand]
    public sealed class AddFitting : ICadCommand
    {
        private readonly IAcadArxService _acadArxService;
        private readonly ICaeErrorMessages _caeErrorMessages;
        private readonly IScsFittingInstaller _scsFittingInstaller;

        public AddFitting(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IScsFittingInstaller scsFittingInstaller)
        {
            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _scsFittingInstaller = scsFittingInstaller;
        }

        public string Group => "CWP_TOOLBAR_CMDS";

        public string Name => "CW_ADD_FITTING";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        /// <summary>
        /// Without a passing isModalSpaceOfCurrentDoc check, the user gets NotModalSpaceError and
        /// SetFittingsOnPlan is not called.
        /// </summary>
        public void Invoke()
        {
            if (!_acadArxService.isModalSpaceOfCurrentDoc())
            {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }

            _scsFittingInstaller.SetFittingsOnPlan();
        }
    }
}
