/*
 * Gives an implementation type and the mark Type of a given mark object.
 */
using System;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public interface IBuildingMarkTypeMapper
{
	Type GetImplementationType();

	Type GetMarkType(IBuildingInfoMark acadObject);
}
