/*
 * Modal CAD command in the CWP_EL_TOOLBAR_CMDS group. When invoked, it first checks
 * isModalSpaceOfCurrentDoc and, only if that passes, hands creation of the complex Lt to the
 * injected IComplexDestDeviceService.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class CreateComplexLt : ICadCommand
{
	private readonly IAcadArxService      _acadArxService;
	private readonly ICaeErrorMessages    _caeErrorMessages;
	private readonly IComplexDestDeviceService _complexDestDeviceService;

	public CreateComplexLt(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages,
		IComplexDestDeviceService complexDestDeviceService)
	{
		_acadArxService           = acadArxService;
		_caeErrorMessages         = caeErrorMessages;
		_complexDestDeviceService = complexDestDeviceService;
	}


	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_CREATE_COMPLEX_LT";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		// If the check fails, NotModalSpaceError is shown and the method returns at once, so
		// CreateComplexLt is never reached.
		if (!_acadArxService.isModalSpaceOfCurrentDoc())
		{
			_caeErrorMessages.NotModalSpaceError();
			return;
		}

		_complexDestDeviceService.CreateComplexLt();
	}
}
