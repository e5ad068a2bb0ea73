using System;
using System.Runtime.InteropServices;

namespace Prisarix.Cad.Impl.Interop.String
{
    /// <summary>
    /// The native core's entry points for the strings it hands out by handle (<see cref="InteropString"/>):
    /// reading the characters and destroying the string.
    /// </summary>
    internal static class InteropStringImport
    {
        /// <summary>
        /// The UTF-16 characters of the string, valid until the string is destroyed.
        /// </summary>
        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr StrGetData(IntPtr str);

        /// <summary>
        /// Destroys the string; the handle is not used again.
        /// </summary>
        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void StrDestructor(IntPtr str);
    }
}
