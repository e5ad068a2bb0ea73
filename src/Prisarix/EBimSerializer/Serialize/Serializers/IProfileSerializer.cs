/*
 * Two-way mapping between any model profile and its serializable form, expressed through the base
 * interfaces rather than concrete types.
 */
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles;

namespace Prisarix.EBimSerializer.Serialize.Serializers
{
    public interface IProfileSerializer
    {
        ISerializableProfile Serialize(IEBimProfile profile);
        IEBimProfile Deserialize(ISerializableProfile serializableProfile);
    }
}
