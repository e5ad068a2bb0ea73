using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Native serializer of the data structure (DsData) of a wise object.
    /// </summary>
    [NativeAPI]
    public interface IDataStructSerializer
    {
    }
}
