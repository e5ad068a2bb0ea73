/*
 * Declares the native API of an element: three Acso scheme role flags, its full and simplified
 * data interfaces, and its extents as min and max points with an ErrCode.
 */
using Prisarix.Utils.Point3d;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    [NativeAPI]
    public interface IWoElement
    {
        bool IsAcsoSchemeConsumer();
        bool IsAcsoSchemeMediator();
        bool IsAcsoSchemeRotateVertical();
        IWoElementData ElementData();
        IWoElementDataSimplified ElementDataSimplified();
        ErrCode GetWoExtensions(out Point3d min, out Point3d max);
    }
}
