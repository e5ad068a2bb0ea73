/*
 * Runs cable laying as a CAD command. Invoke gets a new net from the factory, loads it and hands
 * it to the project cables to lay. It then prints a one-line localized summary of the returned
 * routes to the CAD console. Summary chooses between a no-cables message and a formatted count of
 * routed, total and estimated spans.
 */
using System.Globalization;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Cables.Commands;

/// <summary>
/// Lays the project cables along the plan routes.
/// </summary>
[CadCommand]
public sealed class RecalculateCables : ICadCommand
{
	/// <summary>
	/// Public so other code can refer to the command by name; Name returns this same value.
	/// </summary>
	public const string CommandName = "ASU_RECALCULATE_CABLES";

	private readonly IAcadNetFactory _nets;
	private readonly IAsuProjectCables _cables;
	private readonly IAcadArxService _arxService;

	public RecalculateCables(IAcadNetFactory nets, IAsuProjectCables cables, IAcadArxService arxService)
	{
		Guard.ThrowIf.Argument.IsNull(nets, nameof(nets));
		Guard.ThrowIf.Argument.IsNull(cables, nameof(cables));
		Guard.ThrowIf.Argument.IsNull(arxService, nameof(arxService));

		_nets = nets;
		_cables = cables;
		_arxService = arxService;
	}

	public string Group => "CWP_ASU_TOOLBAR_CMDS";
	public string Name => CommandName;
	public CadCommandTypeEnum Type => CadCommandTypeEnum.Function;

	public void Invoke()
	{
		var network = _nets.NewNet();
		// Loading comes before Lay, which takes the loaded net as its only input.
		network.Load();

		var routes = _cables.Lay(network);

		// The leading line break starts the summary on a fresh console line.
		_arxService.acadConsoleWrite("\n" + Summary(routes));
	}

	private static string Summary(CableRoutes routes)
	{
		// With no routes the message takes no arguments, so no counts are formatted.
		if (routes.Count == 0)
		{
			return LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.КабелейВПроектеНет);
		}

		// For example, 3 of 5 spans routed with 1 estimated gives the arguments 3, 5 and 1 in that
		// order.
		return string.Format(
			CultureInfo.CurrentCulture,
			LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.КабелейПроложеноПоТрассамПланов_0_Из_1__СОценочнойДлиной_2_),
			routes.CountOf(SpanRouteState.Routed),
			routes.Count,
			routes.EstimatedCount);
	}
}
