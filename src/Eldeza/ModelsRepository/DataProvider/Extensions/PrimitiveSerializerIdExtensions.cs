using Eldeza.DataStream;

namespace Eldeza.ModelsRepository.DataProvider.Extensions;

/// <summary>
/// Writes the repository identifiers to a primitive serializer and reads them back.
/// </summary>
public static class PrimitiveSerializerIdExtensions
{
    public static void SerializeModelId(this IPrimitiveSerializer serializer, ModelId modelId)
    {
        serializer.SerializeGuid(modelId.Value);
    }

    public static ModelId DeserializeModelId(this IPrimitiveSerializer serializer)
    {
        return new ModelId(serializer.DeserializeGuid());
    }

    public static void SerializeInstanceId(this IPrimitiveSerializer serializer, InstanceId instanceId)
    {
        serializer.SerializeGuid(instanceId.Value);
    }

    public static InstanceId DeserializeInstanceId(this IPrimitiveSerializer serializer)
    {
        return new InstanceId(serializer.DeserializeGuid());
    }
}
