/*
 * Second step of placement: takes the pending place request and runs it against the plan commands,
 * after PlaceOnPlan has brought its paper on screen.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands;

/// <summary>
/// Установка объекта на графике — после того, как бумага определена (<see cref="PlaceOnPlan"/>).
/// </summary>
[CadCommand]
public sealed class PlaceOnPlanPoint : ICadCommand
{
    public const string CommandName = "ASU_PLACE_ON_PLAN_POINT";

    private readonly IPlanRequests _requests;
    private readonly IPlanCommands _plans;


    public PlaceOnPlanPoint(IPlanRequests requests, IPlanCommands plans)
    {
        Guard.ThrowIf.Argument.IsNull(requests);
        Guard.ThrowIf.Argument.IsNull(plans);

        _requests = requests;
        _plans = plans;
    }


    public string Group => "CWP_ASU_TOOLBAR_CMDS";

    public string Name => CommandName;

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Command;

    public void Invoke()
    {
        // When no request is pending, TakePlace yields null and nothing runs.
        _requests.TakePlace()?.RunOn(_plans);
    }
}
