/*
 * Converts a ModelId to and from JSON text by writing or reading its primitives in order, through
 * the SerializeModelId and DeserializeModelId extensions on a fresh JsonPrimitiveSerializer.
 */
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Cds.Core.Tools.Interfaces;

namespace Eldeza.Cds.Core.Tools;

public sealed class ModelIdSerializer : IModelIdSerializer
{
    public string Serialize(ModelId modelId)
    {
        ThrowIf.Argument.IsNull(modelId);

        var serializer = new JsonPrimitiveSerializer();
        serializer.SerializeModelId(modelId);
            
        return serializer.GetJson();
    }

    public ModelId Deserialize(string json)
    {
        ThrowIf.Argument.IsNullOrEmpty(json);

        var serializer = new JsonPrimitiveSerializer(json);
        return serializer.DeserializeModelId();
    }
}
