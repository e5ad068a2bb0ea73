/*
 * Collects the IFC product infos and their possible mappings for an export version through
 * IfcProductInfosCollector and stores the result per version. The collector therefore runs on the
 * first request for each version, and later requests get the stored data.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using Prisarix.IfcTools.TypesConfiguration.Collectors;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration.Providers;

/// <summary>
/// Pairs the product info list with the mapping options for each product's Type;
/// IfcProductInfosByNameProvider reads product type infos from those options.
/// </summary>
internal sealed record IfcProductInfosData(
	ConstantList<IfcProductInfo> ProductInfos,
	ConstantDictionary<Type, IfcPossibleMappingInfos> PossibleMappingInfosForProduct);

[Component]
internal sealed class IfcProductInfosProvider
{
	private readonly IfcProductInfosCollector _collector;
	private readonly Dictionary<IfcSupportVersions, IfcProductInfosData> _cache = [];

	public IfcProductInfosProvider(IfcProductInfosCollector collector)
	{
		Guard.ThrowIf.Argument.IsNull(collector);
		_collector = collector;
	}

	public IfcProductInfosData Get(IfcSupportVersions version)
		=> _cache.GetOrAdd(version, _collector.Collect);
}
