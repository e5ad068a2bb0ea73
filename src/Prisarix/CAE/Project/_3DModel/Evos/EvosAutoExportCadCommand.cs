/*
 * A global CAD command named CW_EVOS_AUTO_EXPORT that, when invoked, hands the work to the
 * injected auto-export service. It is marked with InvokeOutsideProject.
 */
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Acad.CadCommand;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Project._3DModel.Evos
{
    [CadCommand]
    [InvokeOutsideProject]
    public sealed class EvosAutoExportCadCommand : ICadCommand
    {
        private readonly IAutoRunEvosExportService _autoRunEvosExportService;

        public const string CommandName = "CW_EVOS_AUTO_EXPORT";


        public EvosAutoExportCadCommand(IAutoRunEvosExportService autoRunEvosExportService)
        {
            // Rejecting null here lets Invoke call the service without a check.
            Guard.ThrowIf.Argument.IsNull(autoRunEvosExportService, nameof(autoRunEvosExportService));

            _autoRunEvosExportService = autoRunEvosExportService;
        }

        public string Group => "CWP_TOOLBAR_CMDS";

        public string Name => CommandName;

        public CadCommandTypeEnum Type => CadCommandTypeEnum.Global;

        public void Invoke()
        {
            _autoRunEvosExportService.RunAutoExport();
        }
    }
}
