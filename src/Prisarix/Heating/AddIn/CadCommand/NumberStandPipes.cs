/*
 * Exposes a CAD command that numbers stand pipes by calling the injected service. Group, Name and
 * Type are fixed values read by the command framework.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Piping.Common.Module;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand]
    public sealed class NumberStandPipes : ICadCommand
    {
        private readonly IStandPipeNumberService _standPipeNumberService;

        public NumberStandPipes(IStandPipeNumberService standPipeNumberService)
        {
            // A null service fails at construction, so Invoke needs no check.
            Guard.ThrowIf.Argument.IsNull(standPipeNumberService, nameof(standPipeNumberService));

            _standPipeNumberService = standPipeNumberService;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";

        public string Name => "HT_NUM_STANDS";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.ByObjectCommands;

        public void Invoke() => _standPipeNumberService.NumberStandPipes();
    }
}
