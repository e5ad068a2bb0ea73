/*
 * Modal CAD command EL_SHOW_SHELL_STRUCTURE, marked InvokeOnlyOnOpenPlan, that opens the wizard of
 * IElShowShellStructureService.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.Electrica.Module;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
[InvokeOnlyOnOpenPlan]	
public sealed class ShowShellStructure : ICadCommand
{
	private readonly IElShowShellStructureService _elShowShellStructureService;

	public ShowShellStructure(IElShowShellStructureService elShowShellStructureService)
	{
		// Of the commands here, only this one rejects a null service in its constructor, so a
		// missing dependency fails when the command is built rather than later in Invoke.
		Guard.ThrowIf.Argument.IsNull(elShowShellStructureService, nameof(elShowShellStructureService));

		_elShowShellStructureService = elShowShellStructureService;
	}

	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_SHOW_SHELL_STRUCTURE";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_elShowShellStructureService.ShowWizard();
	}
}
