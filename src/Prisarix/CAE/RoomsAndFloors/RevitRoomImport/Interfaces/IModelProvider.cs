/*
 * Provides a SerializableModel synchronously through a single parameterless Provide call.
 */
using Prisarix.RbimSerializer.Serializable;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	public interface IModelProvider
	{
		SerializableModel Provide();
	}
}
