/*
 * A UI-type CAD command that delegates frame creation to the injected frame service, which must be
 * non-null at construction.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.Module;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Команда, вставляющая фрейм (расчетку).
/// </summary>
[CadCommand]
public sealed class InsertFrame : ICadCommand
{
    private readonly IFrameService _frameService;

    public InsertFrame(IFrameService frameService)
    {
        Guard.ThrowIf.Argument.IsNull(frameService);
        _frameService = frameService;
    }

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_INSERT_FRAME";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    /// <summary>
    /// The command adds nothing around CreateFrame, so any result or failure comes from the
    /// service.
    /// </summary>
    public void Invoke() => _frameService.CreateFrame();
}
