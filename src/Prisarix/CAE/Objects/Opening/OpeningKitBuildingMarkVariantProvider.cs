/*
 * Chooses the marking variant of an opening kit from the size of its first database opening. Kits
 * above the configured abbreviated-marking size limit get the large variant, and all others get
 * the small one. The chosen id is also written to the kit's MarkVariantId, as "LARGE" or "SMALL",
 * the same strings that OpeningMarkIdBySizeProvider returns. Objects that are not opening kits, or
 * kits without an opening, get a separate unknown type. That unknown type is not among the
 * advertised variant types.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Settings;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Utils;

namespace Prisarix.CAE.Objects.Opening;

[Component]
public sealed class OpeningKitBuildingMarkVariantProvider : IBuildingMarkVariantProvider
{
	private sealed class SmallVariant; 
	private sealed class LargeVariant; 
	private sealed class UnknownType;
	private readonly ICrossProductSettingsService _settingsService;

	/// <summary>
	/// Only the small and large marker types are advertised. The unknown type can still be returned
	/// by GetVariantType.
	/// </summary>
	private readonly IReadOnlyCollection<Type> _variantTypes = new[]
	{
		typeof(SmallVariant),
		typeof(LargeVariant),
	};	

	public OpeningKitBuildingMarkVariantProvider(ICrossProductSettingsService settingsService)
	{
		Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
		_settingsService = settingsService;
	}

	public Type GetImplementationType()
	{
		return typeof(AcadOpeningKit);
	}

	public IReadOnlyCollection<Type> GetVariantTypes() => _variantTypes;

	public Type GetVariantType(IBuildingInfoMark obj)
	{
		if (obj is not AcadOpeningKit openingKit)
		{
			return typeof(UnknownType);
		}
		var db = openingKit.GetFirstDbOpening();
		if (db is null)
		{
			return typeof(UnknownType);
		}
		
		double limit = _settingsService.OpeningSizeLimitOfAbbreviatedMarking;
		var isLargeOpening = db.IsLarge(limit);
		// Side effect: the kit's mark variant id is updated every time its variant type is
		// resolved.
		openingKit.MarkVariantId = isLargeOpening ? "LARGE" : "SMALL";

		return isLargeOpening
			? typeof(LargeVariant)
			: typeof(SmallVariant);
	}
}
