using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Native filer that a wise object reads its inner parameters from (DataIn) and writes them to (DataOut).
    /// </summary>
    [NativeAPI]
    public interface IDataObjectSerializer
    {
    }
}
