/*
 * Generates the schema through the net generator, passing one flag taken from heating settings.
 * The flag is the negation of UseFixtureInAcson, so turning that setting on passes false. The
 * command may only run on an open plan and uses the COM_CMD type, unlike the ACAD_CMD add
 * commands.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.Piping.Common;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Module.Acso;

namespace Prisarix.Heating.AddIn.CadCommand
{

    [CadCommand()]
    [InvokeOnlyOnOpenPlan()]
    public sealed class GenerateAcso : ICadCommand
    {
        private readonly IAcadAcsoNetGenerator _acadAcsoNetGenerator;
        private readonly IHtSettingService _htSettingService;

        public GenerateAcso(IAcadAcsoNetGenerator acadAcsoNetGenerator, IHtSettingService htSettingService)
        {
            Guard.ThrowIf.Argument.IsNull(acadAcsoNetGenerator, nameof(acadAcsoNetGenerator));
            Guard.ThrowIf.Argument.IsNull(htSettingService, nameof(htSettingService));
            _acadAcsoNetGenerator = acadAcsoNetGenerator;
            _htSettingService = htSettingService;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";
        public string Name => "HT_GEN_ACSO";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.COM_CMD;

        public void Invoke()
        {
            _acadAcsoNetGenerator.GenerateAcsoSchema(!_htSettingService.UseFixtureInAcson);
        }
    }
}
