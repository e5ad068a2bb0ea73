/*
 * Converts a room node and accepts IAppSpecificFieldsConverter instances to register.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public interface IRoomContourConverter
{
	void Convert(AcadNode room);

	void RegisterConverter(IAppSpecificFieldsConverter converter);
}
