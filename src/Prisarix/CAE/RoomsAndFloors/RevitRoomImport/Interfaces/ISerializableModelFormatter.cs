/*
 * Deserializes a model from its string form asynchronously and returns a versioned result; a
 * CancellationToken is passed in so the work can be cancelled.
 */
using Prisarix.RBimExchangerCommon.Serializer;
using Prisarix.RbimSerializer.Serializable;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	public interface ISerializableModelFormatter
	{
		Task<DeserializeVersionModelResult<SerializableModel>> DeserializeAsync(string stringRepresentation, CancellationToken token);
	}
}
