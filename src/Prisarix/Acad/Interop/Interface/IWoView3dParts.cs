using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Full 3D view builder of a wise object, the counterpart of the simplified builder that it extends (as the data views extend theirs).
    /// </summary>
    [NativeAPI]
    public interface IWoView3dParts : IWoView3DPartsSimplified
    {
    }
}
