using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Native interface for working with a line (trunk) object, got from the wrap drive of an opened object.
    /// </summary>
    [NativeAPI]
    public interface IWoTrunk
    {
    }
}
