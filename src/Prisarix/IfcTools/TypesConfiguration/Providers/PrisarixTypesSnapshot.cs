/*
 * Captures the type list from PrisarixTypesSnapshotCollector once, on the first read of Types, and
 * returns that same list on every later read.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.IfcTools.TypesConfiguration.Collectors;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration.Providers;

[Component]
internal sealed class PrisarixTypesSnapshot
{
	private readonly Lazy<ConstantList<Type>> _types;

	public PrisarixTypesSnapshot(PrisarixTypesSnapshotCollector collector)
	{
		Guard.ThrowIf.Argument.IsNull(collector);

		_types = new(collector.Collect);
	}

	public ConstantList<Type> Types => _types.Value;
}
