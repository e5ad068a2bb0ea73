/*
 * Mark data for several objects: a string-keyed map of values indexed by int, plus a result map
 * with the same int-indexed shape.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Module.MarkableService;

public interface IMultipleMarkObject
{
	int ObjectsCount { get; }

	Dictionary<string, Dictionary<int, object>> MarkData { get; }

	Dictionary<int, object> ResultMarkData { get; }
}
