/*
 * Contract exposing a List of old block names through a getter-only property.
 */
using System.Collections.Generic;

namespace Prisarix.Electrica
{
	public interface IOldSchemaColumnLevelName
	{
		List<string> OldBlockNames { get; }
	}
}
