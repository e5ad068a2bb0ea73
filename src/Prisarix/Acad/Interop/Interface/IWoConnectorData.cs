using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Full controller of a connector element; it extends the simplified controller, as the generated wrapper of the native object implements both.
    /// </summary>
    [NativeAPI]
    public interface IWoConnectorData : IWoConnectorDataSimplified
    {
    }
}
