/*
 * Modal CAD command registered as EL_MARK_MGR that calls ProcessNet on the injected
 * IElMarkService, with no precondition checks of its own.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class RefreshNote : ICadCommand
{
	private readonly IElMarkService _elMarkService;

	public RefreshNote(IElMarkService elMarkService)
	{
		_elMarkService = elMarkService;
	}


	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_MARK_MGR";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_elMarkService.ProcessNet();
	}
}
