using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Native lock of a document: holds the document for the calling thread while the object lives.
    /// </summary>
    [NativeAPI]
    public interface ILockDocument
    {
    }
}
