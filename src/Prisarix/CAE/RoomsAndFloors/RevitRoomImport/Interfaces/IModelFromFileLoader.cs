/*
 * Loads a serialized model from a file path asynchronously and returns a versioned deserialization
 * result; a CancellationToken is passed in so the work can be cancelled.
 */
using System.Threading;
using System.Threading.Tasks;
using Prisarix.RBimExchangerCommon.Serializer;
using Prisarix.RbimSerializer.Serializable;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	public interface IModelFromFileLoader
	{
		Task<DeserializeVersionModelResult<SerializableModel>> LoadAsync(string filePath, CancellationToken token);
	}
}
