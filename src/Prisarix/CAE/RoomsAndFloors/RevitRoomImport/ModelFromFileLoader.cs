/*
 * Reads a whole text file into memory and then passes the text to the injected formatter for
 * deserialization. The cancellation token is checked between reads and again before deserializing.
 */
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces;
using Prisarix.RBimExchangerCommon.Serializer;
using Prisarix.RbimSerializer.Serializable;
using Prisarix.Utils;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport
{
	[Component]
	public sealed class ModelFromFileLoader : IModelFromFileLoader
	{
		private readonly ISerializableModelFormatter _serializableModelFormatter;

		public ModelFromFileLoader(ISerializableModelFormatter serializableModelFormatter)
		{
			Guard.ThrowIf.Argument.IsNull(serializableModelFormatter, nameof(serializableModelFormatter));

			_serializableModelFormatter = serializableModelFormatter;
		}

		public async Task<DeserializeVersionModelResult<SerializableModel>> LoadAsync(string filePath, CancellationToken token)
		{
			Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

			StringBuilder modelAsString = new StringBuilder();

			// The 10 * 1024 * 1024 = 10,485,760-char buffer is reused for each read, and only the
			// first bytesRead chars are appended each time.
			var buffer = new char[10 * 1024 * 1024];
			using (var fileReader = File.OpenText(filePath))
			{
				while (!fileReader.EndOfStream && !token.IsCancellationRequested)
				{
					var bytesRead = fileReader.Read(buffer, 0, buffer.Length);
					modelAsString.Append(buffer, 0, bytesRead);
				}
			}

			if (token.IsCancellationRequested)
			{
				// Cancellation returns null rather than a result object, so callers must treat
				// null as "cancelled".
				return null;
			}
			return await _serializableModelFormatter.DeserializeAsync(modelAsString.ToString(), token);
		}
	}
}
