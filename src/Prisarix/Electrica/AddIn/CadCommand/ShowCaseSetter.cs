/*
 * Modal CAD command EL_SHOW_CASE_SETTER that shows the setter of the injected
 * IElCaseTypeSetterService; it makes no document or space checks before doing so.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class ShowCaseSetter : ICadCommand
{
	private readonly IElCaseTypeSetterService _elCaseTypeSetterService;
		
	public ShowCaseSetter(IElCaseTypeSetterService elCaseTypeSetterService)
	{
		_elCaseTypeSetterService = elCaseTypeSetterService;
	}

	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_SHOW_CASE_SETTER";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_elCaseTypeSetterService.ShowSetter();
	}
}
