/*
 * Publishes database objects to Evos as linear products with fixed defaults. The key and segment
 * length come from ISegmentLengthProvider when it reports a positive length. Form, colour,
 * manufacturer, code and name are constants that do not depend on the object.
 */
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Model.Localization;
using Prisarix.Common.Guard;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

public sealed class DbDefaultLinearEvosProductPublisher<T> : DbLinearEvosProductPublisherBase<int, T>
	where T : class
{
	private const string LinearFallbackManufacturerPropertyString = "-";

	private const string LinearFallbackCodePropertyString = "FEC638F2-354B-4F8B-AF9A-EF3C0DA1534D";

	protected override int GetKey(T dbObject)
	{
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		// The key is the segment length truncated to int, so 2.7 gives 2. Objects without the
		// interface, or with a length of zero or less, get 42.
		return dbObject is ISegmentLengthProvider segmentLength &&
			   segmentLength.SegLength > 0d
			? (int)segmentLength.SegLength
			: 42;
	}

	protected override double GetSegmentLengthMm(T dbObject)
	{
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		// Because the comparison is negated, a NaN length also falls back to
		// DefaultFallbackLength.
		if (dbObject is not ISegmentLengthProvider segmentLength ||
			!(segmentLength.SegLength > 0d))
		{
			return DefaultFallbackLength;
		}

		// The length is scaled by 1000 for the millimetre result, so 2.5 becomes 2500.
		return segmentLength.SegLength * 1000d;
	}

	protected override LinearFormParameters GetFormParameters(T dbObject)
	{
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		// Every object gets the same circular cross-section with diameter 15; dbObject is only
		// null-checked.
		return new LinearFormParameters
		{
			Diameter = 15d,
			CrossSection = CrossSectionShape.Circle
		};
	}

	protected override EntityColor GetEntityColor(T dbObject)
	{
		// The colour components 0, 204, 0 are returned for every object, and dbObject is not read.
		return new EntityColor(
			0,
			204,
			0);
	}

	protected override void ConfigureProduct(global::Evos.Api.Model.INewExchangeProduct product, T dbObject)
	{
		Guard.ThrowIf.Argument.IsNull(product, nameof(product));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		// Manufacturer and article are written as key properties using the fixed "-" and
		// LinearFallbackCodePropertyString, so every product from this publisher shares these key
		// values.
		product.KeyProperties.SetValue(
			global::Evos.Api.Common.Families.CommonFamilies.КаталогПроизводитель.Производитель,
			LinearFallbackManufacturerPropertyString);

		product.KeyProperties.SetValue(
			global::Evos.Api.Common.Families.CommonFamilies.КаталогПроизводитель.АртикулПроизводителя,
			LinearFallbackCodePropertyString);

		// The product name is the localized СтандартныйМодуль string, read at publish time.
		product.Properties.SetValue(
			global::Evos.Api.Model.PredefinedFamilies.EvosFamilies.ProductName.Name,
			CaeModelLocalizationDictionary.СтандартныйМодуль.GetLocalizedString());
	}

	protected override void ExportGraphic(
		T dbObject,
		IPublishContext publishContext,
		global::Evos.Api.Model.INewExchangeProduct dbObjectProduct)
	{
	}
}
