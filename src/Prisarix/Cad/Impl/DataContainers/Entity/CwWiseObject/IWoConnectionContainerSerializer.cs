using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject
{
    /// <summary>
    /// Reads and writes the connection points and links of a wise object.
    /// </summary>
    public interface IWoConnectionContainerSerializer : IDataSerializer
    {
    }
}
