/*
 * Shows on the plan the cable objects that IAsuProjectCables hands out through TakeShown, zooming
 * at scale 0.5 and selecting them without waiting for user input.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Module;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.AddIn.Cables.Commands;

/// <summary>
/// Shows on the plan the cable objects queued for showing.
/// </summary>
[CadCommand]
public sealed class ShowCableObjects : ICadCommand
{
	public const string CommandName = "ASU_SHOW_CABLE_OBJECTS";

	private readonly IAsuProjectCables _cables;
	private readonly ICadShowOnPlanService _show;

	public ShowCableObjects(IAsuProjectCables cables, ICadShowOnPlanService show)
	{
		Guard.ThrowIf.Argument.IsNull(cables, nameof(cables));
		Guard.ThrowIf.Argument.IsNull(show, nameof(show));

		_cables = cables;
		_show = show;
	}

	public string Group => "CWP_ASU_TOOLBAR_CMDS";
	public string Name => CommandName;
	public CadCommandTypeEnum Type => CadCommandTypeEnum.Function;

	public void Invoke()
	{
		var faults = _cables.TakeShown();
		// An empty set skips the show call, so the view and selection are left as they were.
		if (!faults.IsEmpty)
		{
			_show.ShowObjects(faults, new ShowObjectSettings
			{
				ZoomScale = 0.5,
				Select = true,
				WaitUserInput = false
			});
		}
	}
}
