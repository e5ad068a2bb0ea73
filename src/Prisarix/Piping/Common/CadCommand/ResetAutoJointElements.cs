/*
 * A context-menu command that passes the net factory itself, not a net made from it, to the reset
 * service. This leaves it to the service to decide which nets to create or use.
 */
using Guard;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Piping.Common.JointTools;

namespace Prisarix.Piping.Common.CadCommand {
    [CadCommand]
    public sealed class ResetAutoJointElements : ICadCommand {
        public ResetAutoJointElements(IAcadNetFactory acadNetFactory, IResetAutoJointElementsService resetAutoJointElementsService) {
            ThrowIf.Argument.IsNull(resetAutoJointElementsService, nameof(resetAutoJointElementsService));
            ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            _acadNetFactory = acadNetFactory;
            _resetAutoJointElementsService = resetAutoJointElementsService;
        }

        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "CW_RESET_AUTO_JOINT_ELEMENTS";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.Acad;

        public void Invoke() {
            // The factory object is handed over, and NewNet is not called here.
            _resetAutoJointElementsService.ResetAutoJointElements(_acadNetFactory);
        }

        private readonly IAcadNetFactory _acadNetFactory;

        private readonly IResetAutoJointElementsService _resetAutoJointElementsService;
    }
}
