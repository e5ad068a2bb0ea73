/*
 * CAD command registered as CALC_LIGHT_KI in the context-menu group; each run reads the current
 * selection and hands it to a new CalcLightCommandAction built on the injected lighting
 * calculation service.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.ObjectLib.ESN.Ifaces;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CalcLight;

[CadCommand]
public sealed class CalcLightKiCadCommand : ICalcLightKiCadCommand, ICalcLightCadCommand
{
	private readonly IElLightingCalcService _lightCalcService;

	private readonly ICadOpenService _openService;

	public CalcLightKiCadCommand(ICadOpenService openService, IElLightingCalcService lightCalcService)
	{
		Guard.ThrowIf.Argument.IsNull(openService);
		Guard.ThrowIf.Argument.IsNull(lightCalcService);
		_openService = openService;
		_lightCalcService = lightCalcService;
	}

	public string Group => "CONTEXT_MENU_COMMANDS";

	public string Name => "CALC_LIGHT_KI";

	/// <summary>
	/// The modal pickset type matches Invoke, which works on the objects selected at run time.
	/// </summary>
	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModalPickset;

	public void Invoke()
	{
		IReadOnlyList<IAcadObject> acadObjects = _openService.GetSelectedAcadObjects();
		// Only a null selection throws; an empty one reaches the action, which then returns
		// without calculating.
		Guard.ThrowIf.Variable.IsNull(acadObjects);
		CalcLightCommandAction action = new CalcLightCommandAction(_lightCalcService);
		action.Invoke(acadObjects);
	}
}
