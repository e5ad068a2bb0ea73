/*
 * Provides name-keyed lookups that turn stored names back into objects: IFC product infos and
 * product type infos for the current export version, and the exportable Prisarix types. The
 * version-dependent dictionaries are built from IfcProductInfosProvider the first time each
 * version is requested and are kept per version, so switching versions does not discard earlier
 * builds. The Prisarix type dictionary does not depend on the version and is built once, lazily.
 * When several items share a name, the first one wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration.Providers;

[Component]
internal sealed class IfcProductInfosByNameProvider : IIfcProductInfosByNameProvider
{
	private readonly IfcProductInfosProvider _productInfosProvider;
	private readonly IIfcExportVersionProvider _versionProvider;
	/// <summary>
	/// This is filled from PrisarixIfcTypesProvider on first access to
	/// PrisarixExportableTypesByName.
	/// </summary>
	private readonly Lazy<ConstantDictionary<string, Type>> _prisarixExportableTypesByName;
	private readonly Dictionary<IfcSupportVersions, ConstantDictionary<string, IfcProductInfo>> _productInfosByNameCache = [];
	private readonly Dictionary<IfcSupportVersions, ConstantDictionary<string, IfcProductTypeInfo>> _productTypeInfosByNameCache = [];

	public IfcProductInfosByNameProvider(
		IfcProductInfosProvider productInfosProvider,
		PrisarixIfcTypesProvider prisarixIfcTypesProvider,
		IIfcExportVersionProvider versionProvider)
	{
		Guard.ThrowIf.Argument.IsNull(productInfosProvider);
		Guard.ThrowIf.Argument.IsNull(prisarixIfcTypesProvider);
		Guard.ThrowIf.Argument.IsNull(versionProvider);

		_productInfosProvider = productInfosProvider;
		_versionProvider = versionProvider;
		_prisarixExportableTypesByName = new(() => BuildByNameDictionary(prisarixIfcTypesProvider.ExportableTypes.AsEnumerable(), type => type.Name));
	}

	public ConstantDictionary<string, IfcProductInfo> ProductInfosByName
		=> _productInfosByNameCache.GetOrAdd(
			_versionProvider.CurrentVersion,
			version => BuildByNameDictionary(_productInfosProvider.Get(version).ProductInfos.AsEnumerable(), ifcProductInfo => ifcProductInfo.Type.Name));

	public ConstantDictionary<string, IfcProductTypeInfo> ProductTypeInfosByName
		=> _productTypeInfosByNameCache.GetOrAdd(
			_versionProvider.CurrentVersion,
			version =>
			{
				var productInfosData = _productInfosProvider.Get(version);
				return BuildTypeObjectByNameDictionary(productInfosData.ProductInfos, productInfosData.PossibleMappingInfosForProduct);
			});

	public ConstantDictionary<string, Type> PrisarixExportableTypesByName
		=> _prisarixExportableTypesByName.Value;

	/// <summary>
	/// Skips null items and null keys, and keeps the first item for a repeated key. For example,
	/// for items named "Beam", null and "Beam", the result holds one entry, the first item under
	/// "Beam".
	/// </summary>
	private static ConstantDictionary<string, T> BuildByNameDictionary<T>(
		IEnumerable<T> items,
		Func<T, string?> keySelector)
		where T : class
	{
		var builder = ConstantDictionary.CreateBuilder<string, T>();
		foreach (var item in items)
		{
			if (item == null)
			{
				continue;
			}

			var key = keySelector(item);
			if (key is null || builder.ContainsKey(key))
			{
				continue;
			}

			builder.Add(key, item);
		}

		return builder.MoveToConstant();
	}

	/// <summary>
	/// Only product infos that have an entry in the possible-mappings dictionary contribute. Each
	/// of their product type infos is added under its type's Name, and when several products list a
	/// type info with the same name, the first one seen is kept.
	/// </summary>
	private static ConstantDictionary<string, IfcProductTypeInfo> BuildTypeObjectByNameDictionary(
		ConstantList<IfcProductInfo> productTypes,
		ConstantDictionary<Type, IfcPossibleMappingInfos> products)
	{
		var builder = ConstantDictionary.CreateBuilder<string, IfcProductTypeInfo>();
		foreach (var productInfo in productTypes)
		{
			if (productInfo is null || !products.TryGetValue(productInfo.Type, out var possibleMappings))
			{
				continue;
			}

			foreach (var productTypeInfo in possibleMappings.ProductTypeInfos)
			{
				if (productTypeInfo is null || builder.ContainsKey(productTypeInfo.Type.Name))
				{
					continue;
				}

				builder.Add(productTypeInfo.Type.Name, productTypeInfo);
			}
		}

		return builder.MoveToConstant();
	}
}
