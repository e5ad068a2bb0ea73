/*
 * Modal CAD command EL_SHOW_KCC_EDITOR that opens the Kcc editor via ILtKccService, which is a
 * separate service from the IKccService that ShowKcc uses.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.ESN.Db.KCC;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class ShowKccEditor : ICadCommand
{
	private readonly ILtKccService _ltKccService;

	public ShowKccEditor(ILtKccService ltKccService)
	{
		_ltKccService = ltKccService;
	}


	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_SHOW_KCC_EDITOR";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_ltKccService.ShowKccEditor();
	}
}
