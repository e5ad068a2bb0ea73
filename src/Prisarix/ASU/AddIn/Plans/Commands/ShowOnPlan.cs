/*
 * Takes the pending show request from the editor and, when there is a key, shows that object
 * through the plan commands as an asynchronous command.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands;

/// <summary>
/// Показать объект по запросу из редактора.
/// </summary>
[CadCommand]
public sealed class ShowOnPlan : ICadCommand
{
    public const string CommandName = "ASU_SHOW_ON_PLAN";

    private readonly IPlanRequests _requests;
    private readonly IPlanCommands _plans;


    public ShowOnPlan(IPlanRequests requests, IPlanCommands plans)
    {
        Guard.ThrowIf.Argument.IsNull(requests);
        Guard.ThrowIf.Argument.IsNull(plans);

        _requests = requests;
        _plans = plans;
    }


    public string Group => "CWP_ASU_TOOLBAR_CMDS";

    public string Name => CommandName;

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CommandAsync;

    public void Invoke()
    {
        // A null result means no request is pending, and nothing is shown.
        if (_requests.TakeShow() is { } key)
            _plans.Show(key);
    }
}
