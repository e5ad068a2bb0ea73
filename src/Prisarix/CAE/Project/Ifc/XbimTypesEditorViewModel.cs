/*
 * Supplies the value types behind IFC type mapping: combobox items that show a localized name for
 * a CLR type, records describing IFC product entities, type entities and predefined enum values,
 * and a reflection helper for the PredefinedType property. The info records can only be created
 * through From/TryFrom or Create/TryCreate. Those factories reject types that IfcXbimSchema cannot
 * map to a version or classify correctly. IfcProductPredefinedEnumInfo validates its value with
 * IfcPredefinedEnumTypeHelper.GetEnumNames, and TrySetValue writes such a value back onto an IFC
 * object.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Prisarix.Acad;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Project.Ifc
{
	/// <summary>
	/// Элемент в выпадающем комбобоксе.
	/// </summary>
	public sealed class CwTypeComboboxItem
	{
		public CwTypeComboboxItem(Type cwType)
		{
			Guard.ThrowIf.Argument.IsNull(cwType);

			Type = cwType;
		}

		public Type Type { get; }


		private string _name;

		/// <summary>
		/// The name is computed on the first ToString call and cached, so the attribute lookup and
		/// localization run once per item.
		/// </summary>
		private string Name => _name ??= GetLocalizedName();

		/// <summary>
		/// UgoTypeAttribute text wins over IfcExportableObjectAttribute text, and both are
		/// localized; with neither attribute the raw CLR type name is shown unlocalized.
		/// </summary>
		private string GetLocalizedName()
		{
			var localizedName = Type.GetCustomAttribute<UgoTypeAttribute>();
			if (localizedName != null)
				return LocalizationManager.Localize(localizedName.Text);

			var exportableObject = Type.GetCustomAttribute<IfcExportableObjectAttribute>();
			if (exportableObject != null)
				return LocalizationManager.Localize(exportableObject.Text);

			return Type.Name;
		}

		public override string ToString() => Name;
	}

	/// <summary>
	/// Pairs a list of type-entity infos with a list of enum value names; the record only carries
	/// them and checks nothing.
	/// </summary>
	public sealed record IfcPossibleMappingInfos(
		ConstantList<IfcProductTypeInfo> ProductTypeInfos,
		ConstantList<string> PredefinedEnumValues
	);

	public static class IfcPredefinedEnumTypeHelper
	{
		private const string PredefinedTypePropertyName = "PredefinedType";

		/// <summary>
		/// A nullable enum property is unwrapped, so a property of type SomeEnum? yields
		/// Enum.GetNames(SomeEnum); a missing or non-enum property yields an empty sequence.
		/// </summary>
		public static IEnumerable<string> GetEnumNames(Type ifcType)
		{
			Guard.ThrowIf.Argument.IsNull(ifcType);

			var prop = FindProperty(ifcType);
			if (prop is null)
				return [];

			var propType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
			if (!propType.IsEnum)
				return [];

			return Enum.GetNames(propType);
		}

		/// <summary>
		/// Returns false instead of throwing for a missing or non-enum property or an unparsable
		/// name. Parsing ignores case, and Enum.Parse also accepts numeric strings, so "5" parses
		/// even when no member has that value.
		/// </summary>
		public static bool TrySetValue(object ifcObject, string enumValueName)
		{
			Guard.ThrowIf.Argument.IsNull(enumValueName);

			Guard.ThrowIf.Argument.IsNull(ifcObject);

			var prop = FindProperty(ifcObject.GetType());
			if (prop is null)
				return false;

			var propType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
			if (!propType.IsEnum)
				return false;

			object enumValue;
			try
			{
				enumValue = Enum.Parse(propType, enumValueName, ignoreCase: true);
			}
			catch (Exception exception) when (exception is ArgumentException or OverflowException)
			{
				return false;
			}

			// The setter runs outside the try, so any exception it throws reaches the caller.
			prop.SetValue(ifcObject, enumValue);
			return true;
		}

		/// <summary>
		/// The type's own property is tried first, then each interface in GetInterfaces order,
		/// returning the first match.
		/// </summary>
		private static PropertyInfo FindProperty(Type type)
		{
			// 1. На конкретном типе (IfcFlowTerminal, IfcFlowController и т.д.)
			var prop = type.GetProperty(PredefinedTypePropertyName);
			if (prop is not null)
				return prop;

			// 2. Через интерфейсы (IfcFlowTerminalType, IfcFlowControllerType и т.д.)
			foreach (var iface in type.GetInterfaces())
			{
				var ifaceProp = iface.GetProperty(PredefinedTypePropertyName);
				if (ifaceProp is not null)
					return ifaceProp;
			}

			return null;
		}
	}

	
	/// <summary>
	/// Type and predefined-enum infos are optional and default to null, so a description may name
	/// only the product entity.
	/// </summary>
	public sealed record IfcProductDescription(
		IfcProductInfo ProductInfo,
		IfcProductTypeInfo ProductTypeInfo = null,
		IfcProductPredefinedEnumInfo ProductPredefinedEnumInfo = null
	);

	/// <summary>
	/// Описывает конкретный IFC .product entity (например, <see cref="IfcBuildingElementProxy"/>).
	/// Это класс экземпляра, а не категория.
	/// </summary>
	public sealed record IfcProductInfo
	{
		/// <summary>
		/// The constructor is private, so every instance has passed TryFrom's schema checks; as a
		/// record, two infos with the same Type and Version compare equal.
		/// </summary>
		private IfcProductInfo(Type type, IfcSupportVersions version)
		{
			Guard.ThrowIf.Argument.IsNull(type);

			Type = type;
			Version = version;
		}

		public Type Type { get; }

		public IfcSupportVersions Version { get; }

		/// <summary>
		/// Throwing counterpart of TryFrom, used when an unrecognized type is a caller error.
		/// </summary>
		public static IfcProductInfo From(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type);

			if (TryFrom(type, out var result))
				return result;

			throw new ArgumentException($"Type '{type.FullName}' is not a recognized IFC product entity type.", nameof(type));
		}

		/// <summary>
		/// A null type, a type with no schema version from IfcXbimSchema, or one not classified as
		/// a product gives false with result null.
		/// </summary>
		public static bool TryFrom(Type type, out IfcProductInfo result)
		{
			result = null;

			if (type is null)
				return false;


			if (!IfcXbimSchema.TryGetVersion(type, out var version))
				return false;

			if (!IfcXbimSchema.IsIfcProduct(type))
				return false;

			result = new IfcProductInfo(type, version);
			return true;
		}

		public override string ToString() => Type.Name;
	}

	/// <summary>
	/// Конкретное значение Predefined-типа для IFC product-сущности
	/// (например, "Pump" в <c>IfcFlowTerminal.PredefinedType</c>).
	/// </summary>
	public sealed record IfcProductPredefinedEnumInfo
	{
		public IfcProductInfo ProductInfo { get; }

		/// <summary>Значение из соответствующего <c>IfcXxxTypeEnum</c>.</summary>
		public string Value { get; }

		public static IfcProductPredefinedEnumInfo Create(
			IfcProductInfo productInfo, 
			string value)
		{
			Guard.ThrowIf.Argument.IsNull(value);

			Guard.ThrowIf.Argument.IsNull(productInfo);

			if (TryCreate(productInfo, value, out var result))
				return result;

			throw new ArgumentException(
				$"'{value}' is not a defined PredefinedType for {productInfo.Type.Name}.",
				nameof(value));
		}

		/// <summary>
		/// Null product info, a null or empty value, or a name matching no PredefinedType enum
		/// member gives false. The value is stored as given, so a lowercase spelling stays
		/// lowercase even though the match ignores case.
		/// </summary>
		public static bool TryCreate(IfcProductInfo productInfo, string value, out IfcProductPredefinedEnumInfo result)
		{
			result = null;

			if (productInfo is null || string.IsNullOrEmpty(value))
				return false;

			if (!IsEnumValue(productInfo.Type, value))
				return false;

			result = new IfcProductPredefinedEnumInfo(productInfo, value);
			return true;
		}

		/// <summary>
		/// ProductInfo formats as its type name, so the result reads TypeName.Value.
		/// </summary>
		public override string ToString() => $"{ProductInfo}.{Value}";


		private IfcProductPredefinedEnumInfo(IfcProductInfo productInfo, string value)
		{
			ProductInfo = productInfo;
			Value = value;
		}

		/// <summary>
		/// The case-insensitive comparison matches the ignoreCase parse in TrySetValue, so any
		/// value accepted here can be set later.
		/// </summary>
		private static bool IsEnumValue(Type entityType, string value)
		{
			foreach (var name in IfcPredefinedEnumTypeHelper.GetEnumNames(entityType))
				if (String.Equals(name, value, StringComparison.OrdinalIgnoreCase))
					return true;

			return false;
		}
	}

	/// <summary>
	/// Описывает IFC .type entity — например <see cref="IfcBuildingElementProxyType"/>.
	/// </summary>
	public sealed record IfcProductTypeInfo
	{
		private IfcProductTypeInfo(Type type, IfcSupportVersions version)
		{
			Guard.ThrowIf.Argument.IsNull(type);

			Type = type;
			Version = version;
		}

		/// <summary>Реальный тип XBIM .type entity, например <see cref="IfcFlowControllerType"/>.</summary>
		public Type Type { get; }

		public IfcSupportVersions Version { get; }

		public static IfcProductTypeInfo From(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type);

			if (TryFrom(type, out var result))
				return result;

			throw new ArgumentException($"Type '{type.FullName}' is not a recognized IFC type-entity.", nameof(type));
		}

		/// <summary>
		/// Uses the same version gate as IfcProductInfo.TryFrom but requires IsIfcTypeEntity, so
		/// one type is accepted by at most the classification IfcXbimSchema gives it.
		/// </summary>
		public static bool TryFrom(Type type, out IfcProductTypeInfo result)
		{
			result = null;

			if (type is null)
				return false;

			if (!IfcXbimSchema.TryGetVersion(type, out var version))
				return false;

			if (!IfcXbimSchema.IsIfcTypeEntity(type))
				return false;

			result = new IfcProductTypeInfo(type, version);
			return true;
		}

		public override string ToString() => Type.Name;
	}
}
