using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Native interface for working with a text table object.
    /// </summary>
    [NativeAPI]
    public interface IWoTable
    {
    }
}
