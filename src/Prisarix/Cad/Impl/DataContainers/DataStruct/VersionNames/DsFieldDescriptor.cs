/*
 * Creates a new scalar value object of type TV and sets its Value to the default given at
 * construction, so every created value starts from that default.
 */
using Cad.Impl.DataContainers;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    public sealed class DsFieldDescriptor<T, TV> : IDsFieldDescriptor
        where TV : IDsValue<T>, new()
    {
        private readonly T _defValue;
        public DsFieldDescriptor(T defValue)
        {
            _defValue = defValue;
        }

        public IDsValue CreateValueField()
        {
            return new TV {Value = _defValue};
        }

    }
}
