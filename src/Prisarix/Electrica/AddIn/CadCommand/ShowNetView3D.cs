/*
 * Modal CAD command registered as CW_VIEWNET2D that calls ShowNetView3D on the injected
 * ICaeNetViewService, with no checks beforehand.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class ShowNetView3D : ICadCommand
{
	private readonly ICaeNetViewService _caeNetViewService;

	public ShowNetView3D(ICaeNetViewService caeNetViewService)
	{
		_caeNetViewService = caeNetViewService;
	}


	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "CW_VIEWNET2D";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_caeNetViewService.ShowNetView3D();
	}
}
