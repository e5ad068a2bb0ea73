/*
 * Copies fields from a source object onto an extension object.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public interface IAppSpecificFieldsConverter
{
	void CopyFields(IAcadObject srcObj, IAcadObject extension);
}
