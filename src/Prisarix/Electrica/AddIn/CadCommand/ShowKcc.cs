/*
 * Modal CAD command EL_LPM_IES_KCC that asks the injected IKccService to GenerateKcc, with no
 * checks before the call.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class ShowKcc : ICadCommand
{
	private readonly IKccService _kccService;
		
	public ShowKcc(IKccService kccService)
	{
		_kccService = kccService;
	}

	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_LPM_IES_KCC";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_kccService.GenerateKcc();
	}
}
