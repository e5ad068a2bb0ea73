using Cad.Impl.DataContainers;
using Prisarix.Acad;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    /// Creates the value holder for a field type.
    /// </summary>
    public interface IDsFieldsFactory
    {
        IDsValue CreateValue(DF_Type valType);
    }
}
