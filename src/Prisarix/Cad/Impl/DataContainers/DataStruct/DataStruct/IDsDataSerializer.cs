using Prisarix.Cad.CadDataSerialization;
using Prisarix.Cad.DataContainers;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct
{
    /// <summary>
    /// Reads and writes a data structure, and the nested structures of its collection.
    /// </summary>
    public interface IDsDataSerializer : IDataSerializer
    {
        void SaveDataCollection(IDataObjectFiler filer, IDsDataCollection dataCollection);

        void LoadDataCollection(IDataObjectFiler filer, IDsDataCollection dataCollection, int versionId);
    }
}
