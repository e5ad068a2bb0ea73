/*
 * Each run hands all of its work to the injected fitting installer, which the constructor requires
 * to be non-null. The command sits under the same group string as the draw-from command, not under
 * the heating add commands' group.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.WS.Addin.CadCommand;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand()]
    public sealed class AddFitting : ICadCommand
    {
        private readonly IFittingInstaller _fittingInstaller;

        public AddFitting(IFittingInstaller fittingInstaller)
        {
            Guard.ThrowIf.Argument.IsNull(fittingInstaller, nameof(fittingInstaller));
            _fittingInstaller = fittingInstaller;
        }

        public string Group => "CWP_WS_TOOLBAR_CMDS";
        public string Name => "HT_ADDFITT";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ACAD_CMD;

        public void Invoke()
        {
            _fittingInstaller.InstallFitting();
        }

    }
}
