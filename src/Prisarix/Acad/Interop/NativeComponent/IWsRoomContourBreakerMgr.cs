/*
 * Declares a native room-contour component that toggles rectangle visibility and builds a
 * rectangular or custom contour for a given GlobalId; each call returns an ErrCode.
 */
using Prisarix.Acad.Interop.Interface;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface IWsRoomContourBreakerMgr : IWlAppModuleComponent
    {
        ErrCode SetRectVisible(bool isVis);

        ErrCode CreateRectContour(GlobalId contourId);

        ErrCode CreateCustomContour(GlobalId contourId);
    }
}
