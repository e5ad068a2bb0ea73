/*
 * Names the formatter contract for SerializableModel and adds no members to the generic versioned
 * formatter interface.
 */
using Prisarix.RBimExchangerCommon.Serializer;

namespace Prisarix.RbimSerializer.Interfaces
{
    public interface IModelFormatter : IVersionModelFormatter<Serializable.SerializableModel>
    {
    }
}
