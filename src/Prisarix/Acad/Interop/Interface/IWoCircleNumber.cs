using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Native interface for working with a numbered circle (number table) object.
    /// </summary>
    [NativeAPI]
    public interface IWoCircleNumber
    {
    }
}
