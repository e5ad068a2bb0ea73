/*
 * Persists the user's mapping from Prisarix types to IFC product descriptions, with one file per
 * IFC export version inside an "IFC" folder under the user data path. Saving flattens each entry
 * into type names through ToSerializeEntry. Loading reads the file for the current version and
 * rebuilds each description by looking those names up in the name provider's dictionaries. Either
 * direction ends quietly on any exception: a failed save stops without rethrowing, and a failed
 * load returns whatever entries were filled before the failure, possibly none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.Acad;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using static Prisarix.OS;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration;

[Component]
internal sealed class IfcUserMapSerializer : IIfcUserMapSerializer
{
	private const string PathSegmentToIfcDirectory = "IFC";

	private readonly IIfcProductInfosByNameProvider _productInfosByName;
	private readonly IIfcProductDescriptionCreator _productDescriptionCreator;
	private readonly IIfcExportVersionProvider _versionProvider;
	private readonly string _directory;

	public IfcUserMapSerializer(
		IIfcProductInfosByNameProvider productInfosByName,
		IIfcProductDescriptionCreator productDescriptionCreator,
		IIfcExportVersionProvider versionProvider,
		IGlobVarsService globVars)
	{
		Guard.ThrowIf.Argument.IsNull(productInfosByName);
		Guard.ThrowIf.Argument.IsNull(productDescriptionCreator);
		Guard.ThrowIf.Argument.IsNull(versionProvider);
		Guard.ThrowIf.Argument.IsNull(globVars);

		_productInfosByName = productInfosByName;
		_productDescriptionCreator = productDescriptionCreator;
		_versionProvider = versionProvider;
		// The folder path is computed once here, so this instance keeps using the user data path
		// it saw at construction.
		_directory = PathCombiner.Combine(((IApplicationUserDataPath)globVars).UserDataPath, PathSegmentToIfcDirectory);
	}

	public void SerializeToFile(IReadOnlyDictionary<Type, IfcProductDescription> mapping)
	{
		Guard.ThrowIf.Argument.IsNull(mapping);

		try
		{
			// The folder must exist before writing, because the serializer is given a file path
			// inside it.
			if (!Directory.Exists(_directory))
			{
				Directory.CreateDirectory(_directory);
			}

			var serializeData = ToSerializeData(mapping);
			// The file name comes from the current version's schema descriptor, so each version
			// keeps its own mapping file and saving under one version leaves the others untouched.
			new Serializer<IfcTypesSerializeData>().Serialize(GetVersionedPath(_versionProvider.CurrentVersion), serializeData);
		}
		catch (Exception)
		{
		}
	}

	public Dictionary<Type, IfcProductDescription> DeserializeFromFile()
	{
		var mapping = new Dictionary<Type, IfcProductDescription>();

		try
		{
			// A missing file throws here, and the catch below turns that into an empty result.
			var path = ResolveReadPath(_versionProvider.CurrentVersion);
			var data = new Serializer<IfcTypesSerializeData>().Deserialize(path);

			FillOutMapping(data, mapping);
		}
		catch (Exception)
		{
		}

		return mapping;
	}

	private string GetVersionedPath(IfcSupportVersions version)
		=> PathCombiner.Combine(_directory, IfcSchemaDescriptors.For(version).MappingFileName);

	/// <summary>
	/// Returns the versioned path only when the file exists; otherwise it throws
	/// InvalidOperationException naming the path.
	/// </summary>
	private string ResolveReadPath(IfcSupportVersions version)
	{
		var path = GetVersionedPath(version);
		if (File.Exists(path))
		{
			return path;
		}

		throw new InvalidOperationException($"Could not find file {path}");
	}

	private static IfcTypesSerializeData ToSerializeData(IReadOnlyDictionary<Type, IfcProductDescription> mapping)
	{
		var data = new IfcTypesSerializeData();

		foreach (var entry in mapping)
		{
			data.TypeInfos.Add(ToSerializeEntry(entry));
		}

		return data;
	}

	/// <summary>
	/// Bad entries are skipped rather than failing the load: an unknown Prisarix type name or an
	/// IFC type name with no product info drops the entry. A missing or unknown special type only
	/// leaves productTypeInfo null. A later entry for the same type overwrites an earlier one.
	/// </summary>
	private void FillOutMapping(IfcTypesSerializeData? data, Dictionary<Type, IfcProductDescription> target)
	{
		if (data?.TypeInfos == null)
		{
			return;
		}

		foreach (var typeInfo in data.TypeInfos)
		{
			if (typeInfo == null)
			{
				continue;
			}

			if (!_productInfosByName.PrisarixExportableTypesByName.TryGetValue(typeInfo.CwType, out var type) ||
				type == null)
			{
				continue;
			}

			var productInfosByName = _productInfosByName.ProductInfosByName;
			// A null IfcType is looked up as an empty string rather than as a null key.
			productInfosByName.TryGetValue(typeInfo.IfcType ?? string.Empty, out var productInfo);
			if (productInfo == null)
			{
				continue;
			}

			IfcProductTypeInfo? productTypeInfo = null;
			if (!string.IsNullOrEmpty(typeInfo.IfcSpecialType))
			{
				_productInfosByName.ProductTypeInfosByName.TryGetValue(typeInfo.IfcSpecialType, out productTypeInfo);
			}

			target[type] = _productDescriptionCreator.Create(productInfo, productTypeInfo, typeInfo.IfcSpecialTypeValue);
		}
	}

	/// <summary>
	/// Only Type.Name is written, without a namespace, so reading the entry back depends on those
	/// names being keys in the provider dictionaries. A null key or description yields null fields.
	/// </summary>
	private static IfcTypeSerializeData ToSerializeEntry(KeyValuePair<Type, IfcProductDescription> entry)
	{
		var description = entry.Value;
		return new IfcTypeSerializeData
		{
			CwType = entry.Key?.Name,
			IfcType = description?.ProductInfo.Type.Name,
			IfcSpecialType = description?.ProductTypeInfo?.Type.Name,
			IfcSpecialTypeValue = description?.ProductPredefinedEnumInfo?.Value
		};
	}
}
