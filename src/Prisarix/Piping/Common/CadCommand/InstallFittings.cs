using Guard;
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.Piping.Common.JointTools;

namespace Prisarix.Piping.Common.CadCommand {
    /// <summary>
    /// Вставляет фитинги в трубопровод
    /// </summary>
    [CadCommand]
    [InvokeOnlyOnProjectPlan]
    public sealed class InstallFittings : ICadCommand {
        /// <summary>
        /// The form service is required; a null argument throws at construction.
        /// </summary>
        public InstallFittings(IJointFormService jointFormService) {
            ThrowIf.Argument.IsNull(jointFormService, nameof(jointFormService));
            _jointFormService = jointFormService;
        }

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Group"/>
        /// </summary>
        public string Group => "CWP_TOOLBAR_CMDS";

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Name"/>
        /// </summary>
        public string Name => "CW_AUTO_INSTALL_FITTINGS";

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Type"/>
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.Wo;

        /// <summary>
        /// This command only opens the fitting form; the actual insertion happens in the form, and
        /// the attribute limits it to the project plan.
        /// </summary>
        public void Invoke() {
            _jointFormService.ShowForm();
        }

        private readonly IJointFormService _jointFormService;
    }
}
