/*
 * Declares a native math component with one call. It takes an offset and a Point3d array and hands
 * the resulting points back through an out array. Both arrays are Wl arrays that CwCenterCore.dll
 * creates and deletes.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ICwsMathServiceSimplified : IWlAppModuleComponent
    {
        void GetOffsetPoints([MarshalAsPrisarixArray(NativeArrayType.Wl, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] offsetPoints, double offset, [MarshalAsPrisarixArray(NativeArrayType.Wl, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray"), Ref] Point3d[] origPoints);
    }
}
