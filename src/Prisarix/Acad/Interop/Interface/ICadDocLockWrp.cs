using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Native holder of a document lock taken on a drawing database.
    /// </summary>
    [NativeAPI]
    public interface ICadDocLockWrp
    {
    }
}
