using System;
using System.Runtime.InteropServices;
using Prisarix.Acad;

namespace Prisarix.Cad.Impl.Interop
{
    /// <summary>
    /// Callback types through which the native core reads and writes one value of a managed object.
    /// Every callback receives the native object address first (see <see cref="FieldDelegat{T,FT}"/>);
    /// the set callbacks take the new value second.
    /// </summary>
    public static class FieldsDelegates
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int GetFieldIntValueDelegate(IntPtr addr);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetFieldIntValueDelegate(IntPtr addr, int val);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate double GetFieldDoubleValueDelegate(IntPtr addr);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetFieldDoubleValueDelegate(IntPtr addr, double val);

        /// <summary>
        /// The native bool is one byte.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool GetFieldBoolValueDelegate(IntPtr addr);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetFieldBoolValueDelegate(IntPtr addr, [MarshalAs(UnmanagedType.I1)] bool val);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate ObjectId GetFieldObjectIdValueDelegate(IntPtr addr);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetFieldObjectIdValueDelegate(IntPtr addr, ObjectId val);
    }
}
