/*
 * Contract converting a ModelId to a string and back.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Cds.Core.Tools.Interfaces
{
    public interface IModelIdSerializer
    {
        string Serialize(ModelId modelId);
        ModelId Deserialize(string json);
    }
}
