using Cad.Impl.DataContainers;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    /// Describes one field type: creates a new value holder of that type.
    /// </summary>
    public interface IDsFieldDescriptor
    {
        IDsValue CreateValueField();
    }
}
