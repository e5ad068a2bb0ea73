using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Any native object held through a smart pointer (see CadCppObjectPtr).
    /// </summary>
    [NativeAPI]
    public interface ICadCppObject
    {
    }
}
