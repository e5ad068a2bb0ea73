using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands;

/// <summary>
/// Принять бумагу, открыв ее на экране — и запустить команду установки для точки.
/// <para>
/// Бумага открывается здесь, а установку выполняет <see cref="PlaceOnPlanPoint"/>, запущенная
/// отдельной командой.
/// </para>
/// </summary>
[CadCommand]
public sealed class PlaceOnPlan : ICadCommand
{
    public const string CommandName = "ASU_PLACE_ON_PLAN";

    private readonly IPlanRequests _requests;
    private readonly IPlanDrawing _drawing;
    private readonly IAcadCmdService _commands;


    public PlaceOnPlan(IPlanRequests requests, IPlanDrawing drawing, IAcadCmdService commands)
    {
        Guard.ThrowIf.Argument.IsNull(requests);
        Guard.ThrowIf.Argument.IsNull(drawing);
        Guard.ThrowIf.Argument.IsNull(commands);

        _requests = requests;
        _drawing = drawing;
        _commands = commands;
    }


    public string Group => "CWP_ASU_TOOLBAR_CMDS";

    public string Name => CommandName;

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CommandAsync;

    /// <summary>
    /// The request is only peeked here, not taken. It stays pending so that PlaceOnPlanPoint,
    /// started next, can take it and place on the opened paper.
    /// </summary>
    public void Invoke()
    {
        if (_requests.PendingPlace is not { } request)
            return;

        // ShowPaper is called only when another paper is active. If it fails, the request is
        // dropped so a later point command does not place on the wrong sheet.
        if (_drawing.ActivePaperId != request.PaperId && !_drawing.ShowPaper(request.PaperId))
        {
            // Бумагу открыть не удалось — запрос снимается без установки.
            _requests.TakePlace();
            return;
        }

        // The trailing newline submits the command line. Placement then runs as a separate
        // synchronous command after the paper switch.
        _commands.SendStringToExecute($"{PlaceOnPlanPoint.CommandName}\n");
    }
}
