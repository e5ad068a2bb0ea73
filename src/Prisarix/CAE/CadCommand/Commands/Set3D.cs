/*
 * A UI-type CAD command that changes the view through the injected 3D view service, which must be
 * non-null at construction.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Команда вставки трехмерной модели.
/// </summary>
[CadCommand]
public sealed class Set3D : ICadCommand
{
    private readonly IView3DService _view3DService;

    public Set3D(IView3DService view3DService)
    {
        Guard.ThrowIf.Argument.IsNull(view3DService);
        _view3DService = view3DService;
    }

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_SET_3D";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    /// <summary>
    /// Each run calls ChangeView once, and what the view becomes is decided by the service.
    /// </summary>
    public void Invoke() => _view3DService.ChangeView();
}
