/*
 * Declares a native component with only two calls: IsLcm, which returns a bool, and
 * ProtectPrisarixApp, which returns nothing.
 */
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ICwProtectionManager : IWlAppModuleComponent
    {
        bool IsLcm();
        void ProtectPrisarixApp();
    }
}
