using Prisarix.RBimExchangerCommon.Interfaces;
using Prisarix.RbimSerializer.Serializable;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	/// <summary>
	/// Converts a Revit exchange model from one version to the next.
	/// </summary>
	public interface ISerializableModelVersionConverter : IModelVersionConverter<SerializableModel>
	{
	}
}
