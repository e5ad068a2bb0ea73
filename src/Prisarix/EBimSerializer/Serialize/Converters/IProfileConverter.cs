/*
 * A typed two-way profile converter. SectionTraceGraphicConverter calls ConvertTo and ConvertFrom
 * by name through reflection, so these names must stay as they are.
 */
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    public interface IProfileConverter<T1, T2> : IBaseProfileConverter where T1 : IEBimProfile where T2 : ISerializableProfile
    {
        T1 ConvertTo(T2 source);
        T2 ConvertFrom(T1 source);
    }
}
