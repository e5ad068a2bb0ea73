using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

/// <summary>
/// The mark object provider of one variant type: an area object is marked under the variant when
/// it is of the variant provider's implementation type and the provider puts it in that variant.
/// </summary>
internal sealed class VariantObjectProviderAdapter : IBuildingMarkObjectProvider
{
	private readonly IBuildingMarkVariantProvider _variantProvider;
	private readonly Type _variantType;

	public VariantObjectProviderAdapter(IBuildingMarkVariantProvider variantProvider, Type variantType)
	{
		Guard.ThrowIf.Argument.IsNull(variantProvider, nameof(variantProvider));
		Guard.ThrowIf.Argument.IsNull(variantType, nameof(variantType));

		_variantProvider = variantProvider;
		_variantType = variantType;
	}

	/// <summary>
	/// The area object itself when it belongs to the variant, else an empty list (never null).
	/// </summary>
	public List<IBuildingInfoMark> GetMarkObjects(IAreaObject areaObject)
	{
		if (areaObject is IBuildingInfoMark mark
			&& _variantProvider.GetImplementationType().IsInstanceOfType(areaObject)
			&& _variantProvider.GetVariantType(mark) == _variantType)
		{
			return new List<IBuildingInfoMark> { mark };
		}

		return new List<IBuildingInfoMark>();
	}
}
