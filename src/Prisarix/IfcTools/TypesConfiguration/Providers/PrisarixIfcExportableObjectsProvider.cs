/*
 * Holds the exportable object types gathered by PrisarixIfcExportableObjectsCollector, collected
 * once on first access to ExportableTypes; PrisarixIfcTypesProvider merges this list into its own.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.IfcTools.TypesConfiguration.Collectors;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration.Providers;

[Component]
internal sealed class PrisarixIfcExportableObjectsProvider
{
	private readonly Lazy<ConstantList<Type>> _exportableTypes;

	public PrisarixIfcExportableObjectsProvider(PrisarixIfcExportableObjectsCollector collector)
	{
		Guard.ThrowIf.Argument.IsNull(collector);

		_exportableTypes = new(collector.Collect);
	}

	public ConstantList<Type> ExportableTypes
		=> _exportableTypes.Value;
}
