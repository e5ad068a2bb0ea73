/*
 * Modal CAD command CW_PUE_GROOM that opens the wizard of the injected
 * IElGroomCableShowWizardService, with no checks inside Invoke.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;

namespace Prisarix.Electrica.AddIn.CadCommand;

/// <summary>
/// Any limit on where this command may run comes from the InvokeOnlyOnProjectPlan attribute below,
/// not from Invoke.
/// </summary>
[Prisarix.Acad.CadCommand.CadCommand]
[InvokeOnlyOnProjectPlan]
public sealed class PueGroom : ICadCommand
{
	private readonly IElGroomCableShowWizardService _elGroomCableShowWizardService;
		
	public PueGroom(IElGroomCableShowWizardService elGroomCableShowWizardService)
	{
		_elGroomCableShowWizardService = elGroomCableShowWizardService;
	}

	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "CW_PUE_GROOM";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_elGroomCableShowWizardService.ShowWizard();
	}
}
