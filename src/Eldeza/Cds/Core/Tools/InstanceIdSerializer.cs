/*
 * Converts an InstanceId to and from a JSON string. The SerializeInstanceId and
 * DeserializeInstanceId extensions write and read the id's primitives in order through
 * JsonPrimitiveSerializer.
 */
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Cds.Core.Tools.Interfaces;

namespace Eldeza.Cds.Core.Tools;

public sealed class InstanceIdSerializer : IInstanceIdSerializer
{
    public string Serialize(InstanceId instanceId)
    {
        ThrowIf.Argument.IsNull(instanceId);

        // A new serializer per call keeps each write buffer separate, so the JSON holds only this
        // id.
        var serializer = new JsonPrimitiveSerializer();
        serializer.SerializeInstanceId(instanceId);
            
        return serializer.GetJson();
    }

    public InstanceId Deserialize(string json)
    {
        // Empty input is rejected here, although the serializer would otherwise read an empty list
        // and fail on its first read.
        ThrowIf.Argument.IsNullOrEmpty(json);

        var serializer = new JsonPrimitiveSerializer(json);
        return serializer.DeserializeInstanceId();
    }
}
