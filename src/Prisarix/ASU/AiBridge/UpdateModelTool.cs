using Prisarix.ASU.Assistant;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.CAE.AiBridge.Calls;

namespace Prisarix.ASU.AiBridge;

/// <summary>Serves the update_model tool of the agent.</summary>
public static class UpdateModelTool
{
	/// <summary>
	/// Recalculates the masks and relays the cables: the positions are held as masks of the model and the cables are laid by
	/// evviVel when it is given its time, so a mask change alone neither moves an object nor draws a cable.
	/// </summary>
	public static StartedResult Run(AssistantContext context, ICommandLine commandLine, IProjectCables cables)
	{
		Guard.ThrowIf.Argument.IsNull(context, "context");
		Guard.ThrowIf.Argument.IsNull(commandLine, "commandLine");
		Guard.ThrowIf.Argument.IsNull(cables, "cables");

		// The command line must be idle before the masks and cables are touched.
		commandLine.EnsureIdle();
		// The markings are recalculated before the cables, so cable recalculation works from the
		// updated positions. Keep this order.
		context.Model.Marking.Update();
		// This only starts the work. The lengths are read later with get_cables.
		cables.Recalculate();
		return new StartedResult(
			"The positions follow the masks. evviVel lays the cables after this call; get_cables gives their lengths when it is done");
	}
}
