/*
 * Turns a GCHandle address into its target, throwing ArgumentException when it is null or not T.
 */
using System;
using System.Runtime.InteropServices;


namespace Prisarix.Cad.Impl.Interop
{
    public static class ObjectFromAddress
    {
        public static T GetT<T>(IntPtr addr) where T : class => GCHandle.FromIntPtr(addr).Target as T ?? throw new ArgumentException();
    }
}
