/*
 * Builds, on first access, the list of Prisarix types that can be mapped to IFC: the collector's
 * types plus the exportable object types, minus any that the exclusion rule rejects.
 */
using System;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.IfcTools.TypesConfiguration.Collectors;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration.Providers;

[Component]
internal sealed class PrisarixIfcTypesProvider
{
	private readonly Lazy<ConstantList<Type>> _exportableTypes;

	public PrisarixIfcTypesProvider(
		PrisarixIfcTypesCollector collector,
		PrisarixIfcExportableObjectsProvider exportableObjectsProvider,
		IfcMappingExclusionRule exclusionRule)
	{
		Guard.ThrowIf.Argument.IsNull(collector);
		Guard.ThrowIf.Argument.IsNull(exportableObjectsProvider);
		Guard.ThrowIf.Argument.IsNull(exclusionRule);

		// Concatenation keeps the collector's types first, and Distinct keeps the first
		// occurrence, so a type found by both sources appears once, at the collector's position.
		// Exclusion is applied before duplicates are removed.
		_exportableTypes = new(() =>
			collector
				.Collect()
				.AsEnumerable()
				.Concat(exportableObjectsProvider.ExportableTypes.AsEnumerable())
				.Where(type => !exclusionRule.IsExcluded(type))
				.Distinct()
				.ToConstantList());
	}

	public ConstantList<Type> ExportableTypes
		=> _exportableTypes.Value;
}
