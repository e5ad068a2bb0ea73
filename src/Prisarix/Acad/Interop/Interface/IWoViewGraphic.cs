using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Full view of a wise object with its own graphics, the counterpart of the simplified view that it extends (as the data views extend theirs).
    /// </summary>
    [NativeAPI]
    public interface IWoViewGraphic : IWoViewGraphicSimplified
    {
    }
}
