/*
 * CAD command registered as CALC_LIGHT_POINT in the context-menu group; each run reads the current
 * selection and passes it to a new CalcLightCommandAction built on the injected point-method light
 * service.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.ObjectLib.ESN.Ifaces;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CalcLight;

[CadCommand]
public sealed class CalcLightPointMethodCadCommand : ICalcLightPointMethodCadCommand, ICalcLightCadCommand
{
	private readonly IElPointMethodLightService _lightCalcService;

	private readonly ICadOpenService _openService;

	public CalcLightPointMethodCadCommand(ICadOpenService openService, IElPointMethodLightService lightCalcService)
	{
		Guard.ThrowIf.Argument.IsNull(openService);
		Guard.ThrowIf.Argument.IsNull(lightCalcService);
		_openService = openService;
		_lightCalcService = lightCalcService;
	}

	public string Group => "CONTEXT_MENU_COMMANDS";

	public string Name => "CALC_LIGHT_POINT";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModalPickset;

	/// <summary>
	/// A fresh action is made per run, so no state carries over between runs.
	/// </summary>
	public void Invoke()
	{
		IReadOnlyList<IAcadObject> acadObjects = _openService.GetSelectedAcadObjects();
		// Only a null selection throws; an empty or contour-free selection reaches the action,
		// which returns without calculating.
		Guard.ThrowIf.Variable.IsNull(acadObjects);
		CalcLightCommandAction action = new CalcLightCommandAction(_lightCalcService);
		action.Invoke(acadObjects);
	}
}
