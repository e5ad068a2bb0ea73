/*
 * A modal command in the CWP_SCS_TOOLBAR_CMDS group, limited by attribute to project plans, whose
 * invocation hands all work to the shell schema generator's GenerateByUserPick.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.Common.Guard;

namespace Prisarix.SCS.AddIn.CadCommand
{
    [CadCommand]
    [InvokeOnlyOnProjectPlan]
    public sealed class GenerateShellSchema : ICadCommand
    {
        private readonly IShellSchemaGenerator _shellSchemaGenerator;

        public GenerateShellSchema(IShellSchemaGenerator shellSchemaGenerator)
        {
            // A null generator is rejected at construction, so Invoke relies on the field being
            // set.
            Guard.ThrowIf.Argument.IsNull(shellSchemaGenerator, nameof(shellSchemaGenerator));

            _shellSchemaGenerator = shellSchemaGenerator;
        }

        public string Group => "CWP_SCS_TOOLBAR_CMDS";

        public string Name => "SCS_SHELL_SCHEMA_GEN";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke()
        {
            _shellSchemaGenerator.GenerateByUserPick();
        }
    }
}
