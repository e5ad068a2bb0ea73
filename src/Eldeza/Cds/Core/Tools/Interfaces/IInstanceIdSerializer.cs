/*
 * Contract converting an InstanceId to a string and parsing it back.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Cds.Core.Tools.Interfaces
{
    public interface IInstanceIdSerializer
    {
        string Serialize(InstanceId instanceId);
        InstanceId Deserialize(string json);
    }
}
