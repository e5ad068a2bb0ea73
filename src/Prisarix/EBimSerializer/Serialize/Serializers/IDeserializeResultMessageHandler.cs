/*
 * Receives the result of deserializing a versioned serializable model so that a message about it
 * can be shown.
 */
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.RBimExchangerCommon.Serializer;

namespace Prisarix.EBimSerializer.Serialize.Serializers
{
    public interface IDeserializeResultMessageHandler
    {
        void ShowMessage(DeserializeVersionModelResult<SerializableModel> result);
    }
}
