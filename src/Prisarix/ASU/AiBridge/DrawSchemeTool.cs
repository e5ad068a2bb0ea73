using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge;

/// <summary>Serves the draw_scheme tool of the agent.</summary>
public static class DrawSchemeTool
{
	/// <summary>Draws the scheme of the kind asked for, of the named nodes or of the whole model.</summary>
	public static StartedResult Run(AssistantContext context, ICommandLine commandLine, IProjectDocuments documents,
		DrawSchemeArgs args)
	{
		Guard.ThrowIf.Argument.IsNull(context, "context");
		Guard.ThrowIf.Argument.IsNull(commandLine, "commandLine");
		Guard.ThrowIf.Argument.IsNull(documents, "documents");
		Guard.ThrowIf.Argument.IsNull(args, "args");

		var model = context.Model;
		var kind = KindOf(ToolArgs.Required(args.Kind, "kind"));
		// Names that resolve to the same node collapse to one id through Distinct. An absent or
		// empty list means the whole model is drawn.
		var nodes = args.Nodes is { IsDefaultOrEmpty: false } named
			? named.Select(name => NodeNames.Find(model, name).DbId).Distinct().ToImmutableArray()
			: ImmutableArray<int>.Empty;
		// Only the automation scheme can be limited to chosen nodes. Division and structural
		// requests that carry nodes are refused rather than silently drawing everything.
		if (!nodes.IsEmpty && kind != "automation")
		{
			throw new ToolFailure("invalid_argument", "Only the automation scheme takes nodes");
		}

		// A model without a root system has nothing to draw, so the call fails before the command
		// line is touched.
		if (model.Systems.Roots.IsEmpty)
		{
			throw new ToolFailure("refused", "The project has no system to draw a scheme of: add_element adds one");
		}

		// The command line must be idle before a drawing command is queued on it.
		commandLine.EnsureIdle();
		Draw(documents, kind, nodes);
		return new StartedResult(
			$"evviVel draws the {kind} scheme after this call into a new drawing and shows it to the user");
	}

	/// <summary>
	/// The kind of scheme asked for, written the way the tool contract names it; the case is ignored.
	/// </summary>
	private static string KindOf(string kind)
	{
		var wanted = kind.Trim();
		// This returns the entry from SchemeKinds.All, not the caller's text. Draw compares it
		// case-sensitively, so "Automation" still arrives as the listed spelling.
		return SchemeKinds.All.FirstOrDefault(known => string.Equals(known, wanted,
			StringComparison.OrdinalIgnoreCase))
			?? throw new ToolFailure("invalid_argument", $"Unknown scheme '{wanted}'", SchemeKinds.All);
	}

	/// <summary>Draws the scheme of the kind asked for, optionally of nodes asked for in advance.</summary>
	private static void Draw(IProjectDocuments documents, string kind, ImmutableArray<int> nodes)
	{
		// A kind that matches no case draws nothing and the call still reports success. Every
		// entry of SchemeKinds.All therefore needs a case here.
		switch (kind)
		{
			case "division":
				documents.DrawDivisionScheme();
				break;
			case "structural":
				documents.DrawStructuralScheme();
				break;
			// This guarded case must stay above the plain "automation" case, or a node list would
			// never be taken into account.
			case "automation" when nodes.IsEmpty:
				documents.DrawAutomationScheme();
				break;
			case "automation":
				documents.DrawAutomationSchemeOf(nodes);
				break;
		}
	}
}
