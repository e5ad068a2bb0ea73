/*
 * A global CAD command named CW_EVOS_PUBLISHER that runs the EVOS export over HTTP and waits for
 * it to finish.
 */
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.Acad.CadCommand;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Project._3DModel.Evos
{
    [CadCommand]
    public sealed class GenerateEvosCadCommand : ICadCommand
    {
        private readonly IEvosExporter _evosExporter;

        /// <summary>
        /// GenerateEvosCommand types this same name on the CAD command line to reach this command.
        /// </summary>
        public const string CommandName = "CW_EVOS_PUBLISHER";

        public GenerateEvosCadCommand(IEvosExporter evosExporter)
        {
            Guard.ThrowIf.Argument.IsNull(evosExporter, nameof(evosExporter));

            _evosExporter = evosExporter;
        }

        public string Group => "CWP_TOOLBAR_CMDS";

        public string Name => CommandName;

        public CadCommandTypeEnum Type => CadCommandTypeEnum.Global;

        public void Invoke()
        {
            // Blocks until the asynchronous export completes; a failure is rethrown as its
            // original exception rather than wrapped in an AggregateException.
            _evosExporter.ExportToHttp().GetAwaiter().GetResult();
        }
    }
}
