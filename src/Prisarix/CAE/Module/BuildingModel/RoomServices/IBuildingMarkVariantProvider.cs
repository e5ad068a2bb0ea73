/*
 * Names an implementation type, lists all variant types and picks the variant type for one mark
 * object.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public interface IBuildingMarkVariantProvider
{
	Type GetImplementationType();

	IReadOnlyCollection<Type> GetVariantTypes();

	Type GetVariantType(IBuildingInfoMark obj);
}
