using Cad.Impl.DataContainers;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    /// Finds the field layout of a data name in a given version.
    /// </summary>
    public interface IDsFieldsResolver
    {
        /// <summary>
        /// The layout; null when the name is known in no version.
        /// </summary>
        DsFields GetDsFields(string dataName, int versionId);
    }
}
