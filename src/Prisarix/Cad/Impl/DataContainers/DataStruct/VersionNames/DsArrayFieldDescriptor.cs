/*
 * Creates a new array value object of type TV and applies no default beyond TV's own constructor.
 */
using Cad.Impl.DataContainers;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    public sealed class DsArrayFieldDescriptor<T, TV> : IDsFieldDescriptor
        where TV : IDsArrayValue<T>, new()
    {
        public IDsValue CreateValueField()
        {
            return new TV();
        }
    }
}
