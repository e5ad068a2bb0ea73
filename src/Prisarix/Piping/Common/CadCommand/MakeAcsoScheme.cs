using Guard;
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Module.Acso;

namespace Prisarix.Piping.Common.CadCommand {
    /// <summary>
    /// Преобразует трубопровод в расчётную схему
    /// </summary>
    [CadCommand]
    [InvokeOnlyOnOpenPlan]
    public sealed class MakeAcsoScheme : ICadCommand {
        /// <summary>
        /// Both the generator and the settings are required and checked for null at construction.
        /// </summary>
        public MakeAcsoScheme(IAcadAcsoNetGenerator acadAcsoNetGenerator, IAcsoSettings acsoSettings) {
            ThrowIf.Argument.IsNull(acadAcsoNetGenerator, nameof(acadAcsoNetGenerator));
            ThrowIf.Argument.IsNull(acsoSettings, nameof(acsoSettings));
            _acadAcsoNetGenerator = acadAcsoNetGenerator;
            _acsoSettings = acsoSettings;
        }

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Group"/>
        /// </summary>
        public string Group => "CWP_TOOLBAR_CMDS";

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Name"/>
        /// </summary>
        public string Name => "CW_ACSOGEN";

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Type"/>
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;

        /// <summary>
        /// The flag passed is the inverse of the setting: with UseFixtureInAcson on, false is
        /// passed to the generator, and with it off, true.
        /// </summary>
        public void Invoke() {
            _acadAcsoNetGenerator.GenerateAcsoSchema(!_acsoSettings.UseFixtureInAcson);
        }

        private readonly IAcadAcsoNetGenerator _acadAcsoNetGenerator;

        private readonly IAcsoSettings _acsoSettings;
    }
}
