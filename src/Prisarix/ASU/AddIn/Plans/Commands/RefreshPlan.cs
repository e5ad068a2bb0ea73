/*
 * Toolbar command that asks the plan commands to refresh the plan; it reads no pending request.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands;

[CadCommand]
public sealed class RefreshPlan : ICadCommand
{
    private readonly IPlanCommands _plans;


    public RefreshPlan(IPlanCommands plans)
    {
        Guard.ThrowIf.Argument.IsNull(plans);
        _plans = plans;
    }


    public string Group => "CWP_ASU_TOOLBAR_CMDS";

    public string Name => "ASU_REFRESH_PLAN";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Command;

    public void Invoke() => _plans.Refresh();
}
