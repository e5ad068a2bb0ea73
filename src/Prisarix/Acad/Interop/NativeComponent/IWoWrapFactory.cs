/*
 * Declares a native component that creates wise-object and data-object wrappers, destroys them,
 * and checks which kind a GlobalId refers to.
 */
namespace Prisarix.Acad.Interop.NativeComponent
{
    using Prisarix.Acad.Interop.Interface;
    using Prisarix.NativeWrappersGenerator;

    [NativeComponent]
    public interface IWoWrapFactory: IWlAppModuleComponent
    {

        IAcadWoWrapDrive CreateWoWrapper();

        IAcadDoWrapDrive CreateDoWrapper();

        /// <summary>
        /// Each Create method has a matching Destroy method that takes the same wrapper interface.
        /// </summary>
        void DestroyWoWrapper(IAcadWoWrapDrive acadWoWrapDrive);

        void DestroyDoWrapper(IAcadDoWrapDrive acadDoWrapDrive);

        bool IsWiseObject(GlobalId id);

        bool IsDataObject(GlobalId id);

        void CheckOnEmpty();
    }
}
