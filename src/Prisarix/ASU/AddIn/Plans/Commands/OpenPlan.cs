/*
 * Takes the pending open-plan request and shows its paper, but only if that paper is not already
 * the active one.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands;

[CadCommand]
public sealed class OpenPlan : ICadCommand
{
    public const string CommandName = "ASU_OPEN_PLAN";

    private readonly IPlanRequests _requests;
    private readonly IPlanDrawing _drawing;


    public OpenPlan(IPlanRequests requests, IPlanDrawing drawing)
    {
        Guard.ThrowIf.Argument.IsNull(requests);
        Guard.ThrowIf.Argument.IsNull(drawing);

        _requests = requests;
        _drawing = drawing;
    }


    public string Group => "CWP_ASU_TOOLBAR_CMDS";

    public string Name => CommandName;

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CommandAsync;

    public void Invoke()
    {
        // A null request does nothing; the "is var" pattern always matches and just captures the
        // active paper for the comparison.
        if (_requests.TakeOpenPlan() is { } paperId && _drawing.ActivePaperId is var active && active != paperId)
            _drawing.ShowPaper(paperId);
    }
}
