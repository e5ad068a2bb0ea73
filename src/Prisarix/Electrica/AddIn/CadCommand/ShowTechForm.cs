/*
 * Modal CAD command EL_TECH_TASK that shows the technical task form via ITechTaskServiceR2; any
 * restriction on when it may run is carried by the InvokeOnlyOnOpenPlan attribute, not by Invoke.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
[InvokeOnlyOnOpenPlan]
public sealed class ShowTechForm: ICadCommand
{
	private readonly ITechTaskServiceR2 _techTaskServiceR2;

	public ShowTechForm(ITechTaskServiceR2 techTaskServiceR2)
	{
		_techTaskServiceR2 = techTaskServiceR2;
	}


	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_TECH_TASK";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_techTaskServiceR2.ShowTechnicalTaskForm();
	}
}
