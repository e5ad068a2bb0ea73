/*
 * Declares a native component's object-snap controls: loading and unloading, choosing the active
 * snap mode, toggling snapping, and getting or setting the snapped object and the OsnapPointType
 * used for connections.
 */
using Prisarix.Acad.Interop.Enum;
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ICwCadOsnapManager : IWlAppModuleComponent
    {
        ErrCode LoadOsnapManager();
        ErrCode UnloadOsnapManager();
        ErrCode SetActiveOsnapConnMode();
        ErrCode SetActiveOsnapElemMode();
        ErrCode SetActiveOsnapCompMode();
        ErrCode SwitchOsnapMode();
        bool GetOsnapMode();
        void SetOsnapMode(bool flag);
        ErrCode SetSnappedObject(ObjectId id);

        ObjectId GetSnappedObject();
        OsnapPointType GetConnOsnapMode();
        void SetConnOsnapMode(OsnapPointType osnapMode);
    }
}
