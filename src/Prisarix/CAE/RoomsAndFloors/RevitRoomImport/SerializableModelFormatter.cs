/*
 * Deserializes a model string on a thread-pool thread and passes the version updater to the
 * formatter.
 */
namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport;

using System.Threading;
using System.Threading.Tasks;
using Prisarix.RBimExchangerCommon.Serializer;
using RbimSerializer;
using RbimSerializer.Serializable;
using Guard;
using static Guard.ThrowIf;
using Interfaces;
using Prisarix.Utils;

[Component]
public sealed class SerializableModelFormatter : ISerializableModelFormatter
{
    private readonly ISerializableModelVersionUpdater _versionUpdater;

    public SerializableModelFormatter(ISerializableModelVersionUpdater versionUpdater)
    {
        Argument.IsNull(versionUpdater);
        _versionUpdater = versionUpdater;
    }

    /// <summary>
    /// A token cancelled before Task.Run starts makes the await throw. A token cancelled after the
    /// work finishes makes the method drop the result and return null. ConfigureAwait(false) lets
    /// the rest run off the caller's context.
    /// </summary>
    public async Task<DeserializeVersionModelResult<SerializableModel>> DeserializeAsync(string stringRepresentation, CancellationToken token)
    {
        var formatter = new ModelFormatter();
        var task = await Task.Run(
            () => formatter.Deserialize(stringRepresentation, _versionUpdater, token), token).ConfigureAwait(false);

        if (token.IsCancellationRequested)
            return null;
        
        return task;
    }
}
