using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Native container of the technical data (WoData) of a wise object.
    /// </summary>
    [NativeAPI]
    public interface IWoDataContainer
    {
    }
}
