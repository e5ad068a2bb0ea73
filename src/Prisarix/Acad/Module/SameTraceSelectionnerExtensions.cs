/*
 * Tells whether a vertical object shares a trace with any horizontal trace pipe at a given level.
 * It filters the pipes down to traces at that level and asks the selectionner for a match.
 */
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.Acad.Module;

internal static class SameTraceSelectionnerExtensions
{
	public static bool HasSameTraceAtLevel(this ISameTraceSelectionner selectionner,
		IReadOnlyList<AcadLevelPipe> horizontalTracePipes, double level, IAcadObject verticalObject)
	{
		Guard.ThrowIf.Argument.IsNull(selectionner, nameof(selectionner));
		Guard.ThrowIf.Argument.IsNull(horizontalTracePipes, nameof(horizontalTracePipes));
		Guard.ThrowIf.Argument.IsNull(verticalObject, nameof(verticalObject));

		// The filtered sequence is lazy and is only enumerated inside GetSameTrace.
		return selectionner.GetSameTrace(GetTracesAtLevel(horizontalTracePipes, level), verticalObject) != null;
	}

	private static IEnumerable<IAcadTrace> GetTracesAtLevel(IReadOnlyList<AcadLevelPipe> horizontalTracePipes,
		double level)
	{
		for (int i = 0; i < horizontalTracePipes.Count; i++)
		{
			var pipe = horizontalTracePipes[i];
			// Levels are compared with a tolerance of 1e-5, so a pipe at 3.000004 counts as level
			// 3.0; pipes that are not traces are skipped.
			if (pipe.Pipe is IAcadTrace trace && pipe.Level.EqualsWithEpsilon(level, 1e-5))
				yield return trace;
		}
	}
}
