using System;
using System.Runtime.InteropServices;

namespace Prisarix.Cad.Impl.CadDwgInOut
{
    /// <summary>
    /// Function pointers of the managed data serializer that the native core calls to write and
    /// read object data. The native module reads the pointers by position, so the field order is
    /// part of the native layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CadDataFilerDelegates
    {
        public IntPtr DataIn;
        public IntPtr DataOut;
        public IntPtr DataInEx;
        public IntPtr DataOutEx;
    }
}
