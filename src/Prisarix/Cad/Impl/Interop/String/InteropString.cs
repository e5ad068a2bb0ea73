/*
 * Wraps a native string handle: GetString copies its UTF-16 text into a managed string and can
 * optionally release the native object.
 */
using System;
using System.Runtime.InteropServices;

namespace Prisarix.Cad.Impl.Interop.String
{
    // ReSharper disable FieldCanBeMadeReadOnly.Global
    // ReSharper disable ConvertToAutoProperty
    public struct InteropString
    {
        private IntPtr _ptr;

        public string GetString(bool realeaseCppString)
        {
            if (IntPtr.Zero == _ptr)
                return string.Empty;

            var result = Marshal.PtrToStringUni(InteropStringImport.StrGetData(_ptr));
            if (realeaseCppString)
                Free();
            return result;
        }

        private void Free()
        {
            if (IntPtr.Zero == _ptr)
                return;
            InteropStringImport.StrDestructor(_ptr);
            // Zeroing the handle makes later Free calls on this same struct value return early and
            // GetString return an empty string.
            _ptr = IntPtr.Zero;
        }
    }
}
