/*
 * Lets the user pick an order, then sorts a given list of room objects without returning anything.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public interface IRoomObjectOrderService
{
	void SelectOrderByUser();

	void SortRoomObjects<T>(List<T> roomObjects);
}
