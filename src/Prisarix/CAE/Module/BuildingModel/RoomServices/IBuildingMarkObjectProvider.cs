/*
 * Produces the mark objects for one area object as a mutable list.
 */
using Prisarix.Acad;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public interface IBuildingMarkObjectProvider
{
	List<IBuildingInfoMark> GetMarkObjects(IAreaObject areaObject);
}
