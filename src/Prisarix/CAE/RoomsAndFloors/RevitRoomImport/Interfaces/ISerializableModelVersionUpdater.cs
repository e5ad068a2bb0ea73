using Prisarix.RBimExchangerCommon.Interfaces;
using Prisarix.RbimSerializer.Serializable;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	/// <summary>
	/// Brings a Revit exchange model of an older version up to the version of this session.
	/// </summary>
	public interface ISerializableModelVersionUpdater : IModelVersionUpdater<SerializableModel>
	{
	}
}
