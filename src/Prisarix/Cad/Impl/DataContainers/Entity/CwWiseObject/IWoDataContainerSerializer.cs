using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject
{
    /// <summary>
    /// Reads and writes the common data of a wise object.
    /// </summary>
    public interface IWoDataContainerSerializer : IDataSerializer
    {
    }
}
