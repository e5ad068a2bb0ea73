/*
 * Builds a backslash-separated catalog path for an object and writes it to the Evos catalog
 * property. PreProcessValue replaces the raw value with a path made of a localized prefix, an
 * application segment, the type's DataTypeAttribute text and the raw value. Blank segments are
 * dropped and repeated backslashes are collapsed.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Utils;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters;

/// <summary>
/// Класс вычисления свойства каталога.
/// </summary>
public sealed class EvosCategoryPropertySetter : EvosPropertySetter<string>
{
	/// <inheritdoc/>
	protected override string PreProcessValue(object obj, string propertyValue)
	{
		// The table name comes from the object's runtime type, so obj must be non-null here; the
		// base SetValue checks this first.
		return BuildCatalogPropertyValue(obj.GetType().GetLocalizedText<DataTypeAttribute>(static a => a?.Text), propertyValue);
	}

	/// <inheritdoc/>
	protected override SettingPropertyResult SetEvosProperty(global::Evos.Api.Model.IExchangePropertyValues evosProperties, string propertyValue)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
		return SetStringPropertyValue(global::Evos.Api.Model.PredefinedFamilies.EvosFamilies.ProductCategorization.Catalog, evosProperties, propertyValue);
	}

	private static string BuildCatalogPropertyValue(string tableName, string propertyValue)
	{
		List<string> parts = [GetCatalogDefaultPrefix()];

		AddPathSegment(parts, ApplicationSegment);
		AddPathSegment(parts, tableName);
		AddPathSegment(parts, propertyValue);

		// Example: prefix A\B, segment " Cable", table T\ and value \x\\y\ give A\B\ Cable\T\x\y.
		return string.Join(@"\", parts);
	}

	private static void AddPathSegment(ICollection<string> parts, string value)
	{
		if (string.IsNullOrWhiteSpace(value))
		{
			return;
		}

		string normalized = NormalizeSegment(value);

		if (!string.IsNullOrWhiteSpace(normalized))
		{
			parts.Add(normalized);
		}
	}

	private static string NormalizeSegment(string value)
	{
		value = value.Trim('\\');

		while (value.Contains(@"\\"))
		{
			value = value.Replace(@"\\", @"\");
		}

		return value;
	}

	private static string GetCatalogDefaultPrefix()
	{
		return LocalizationManager.Localize<CaeModelLocalizationDictionary>(CaeModelLocalizationDictionary.PresentationCategoryCatalog) + @"\" +
			   LocalizationManager.Localize<CaeModelLocalizationDictionary>(CaeModelLocalizationDictionary.PresentationCategoryDefaultCatalog);
	}

	/// <summary>
	/// Computed once per type. If ToName returns empty, the segment is a single space, and
	/// AddPathSegment drops it as whitespace.
	/// </summary>
	private static readonly string ApplicationSegment = " " + EvosApplicationTypeToNameConverter.ToName(ApplicationInformation.ApplicationType);
}
