/*
 * Every native component interface in this namespace extends this base contract. It reports its
 * module name, its component name and the names of the interfaces it supports, has an Initialize
 * step, and returns a raw IntPtr for a named interface. This base interface itself carries no
 * [NativeComponent] attribute.
 */
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using System;

namespace Prisarix.Acad.Interop.NativeComponent
{
    public interface IWlAppModuleComponent
    {
        void GetComponentModuleName([MarshalAsPrisarixString(NativeStringType.Cstr)] out string name);
        void GetComponentName([MarshalAsPrisarixString(NativeStringType.Cstr)] out string name);
        ErrCode GetComponentSupportIfaces([MarshalAsPrisarixArray(NativeArrayType.WlCstr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] ifaceNames);
        ErrCode Initialize();
        IntPtr GetIfaceByName([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string ifaceName);
    }
}
