/*
 * Looks up the IFC type list for a schema version, collecting it on the first request for that
 * version and answering later requests from a per-version dictionary.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Project.Ifc;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using Prisarix.IfcTools.TypesConfiguration.Collectors;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration.Providers;

using IfcTypesCollector = Prisarix.IfcTools.TypesConfiguration.Collectors.IfcTypesCollector;

/// <summary>
/// Caches the collected IFC types per schema version; each version is collected only once.
/// </summary>
[Component]
internal sealed class IfcTypesProvider
{
	private readonly IfcTypesCollector _collector;
	/// <summary>
	/// Plain dictionary with no locking, keyed by version; nothing removes entries, so each list is
	/// kept for the provider's lifetime.
	/// </summary>
	private readonly Dictionary<IfcSupportVersions, ConstantList<Type>> _cache = [];

	public IfcTypesProvider(IfcTypesCollector collector)
	{
		Guard.ThrowIf.Argument.IsNull(collector);
		_collector = collector;
	}

	/// <summary>
	/// The collector runs only when the version has no entry yet.
	/// </summary>
	public ConstantList<Type> GetTypes(IfcSupportVersions version)
		=> _cache.GetOrAdd(version, _collector.Collect);
}
