/*
 * Exposes a 3D view refresh as a modal command in the general toolbar group; each invocation makes
 * one call to the view service, with no space or project check first.
 */
using Prisarix.CAE;
using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.Core.CadCommand;

/// <summary>
/// Refreshes the 3D view on demand.
/// </summary>
[CadCommand]
public sealed class Update3D : ICadCommand
{
    private readonly IView3DService _view3DService;

    public Update3D(IView3DService view3DService)
    {
        _view3DService = view3DService;
    }

    public string Group => "CWP_TOOLBAR_CMDS";
    public string Name => "CW_UPDATE_3D";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _view3DService.UpdateView();
    }
}
