/*
 * Registers the OPS_MARK_MGR dialog command in the SCS toolbar group and forwards each invocation
 * to the update service's Update.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Common.Guard;
using Prisarix.OPS.Module;

namespace Prisarix.OPS.AddIn.CadCommand
{
    [CadCommand]
    public sealed class MarkWizard : ICadCommand
    {
        private readonly IOpsUpdateService _opsUpdateService;

        /// <summary>
        /// .ctor
        /// </summary>
        public MarkWizard(IOpsUpdateService opsUpdateService)
        {
            Guard.ThrowIf.Argument.IsNull(opsUpdateService, nameof(opsUpdateService));
            _opsUpdateService = opsUpdateService;
        }

        /// <summary>
        /// .Net
        /// </summary>
        public string Group => "CWP_SCS_TOOLBAR_CMDS";

        /// <summary>
        /// .Net
        /// </summary>
        public string Name => "OPS_MARK_MGR";

        /// <summary>
        /// .Net
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.Dialog;

        /// <summary>
        /// Invoke holds no state of its own and checks nothing before delegating, so whatever
        /// Update does is the whole effect of the command.
        /// </summary>
        public void Invoke() =>
            _opsUpdateService.Update();
    }
}
