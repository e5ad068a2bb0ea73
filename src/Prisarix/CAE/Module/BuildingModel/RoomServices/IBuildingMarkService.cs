/*
 * Keeps a mark object provider per Type. Providers are added and looked up by type, and
 * MarkObjects marks a whole net.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.Markable;
using System;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public interface IBuildingMarkService
{
	void AddProvider(Type type, IBuildingMarkObjectProvider objectProvider);

	void MarkObjects(IAcadNet net);

	IBuildingMarkObjectProvider GetMarkObjectProvider(Type type);
}
