using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Full data view of an element; it extends the simplified data view, as the generated wrapper of the native object implements both.
    /// </summary>
    [NativeAPI]
    public interface IWoElementData : IWoElementDataSimplified
    {
    }
}
