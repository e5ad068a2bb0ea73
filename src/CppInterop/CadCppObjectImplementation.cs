/*
 * Implements ICadCppObject with a public IntPtr _instance, which is IntPtr.Zero until assigned.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.Interface;

namespace CppInterop
{
    public class CadCppObjectImplementation : ICadCppObject
    {
        public IntPtr _instance;
        private IntPtr _originalVTables;
    }
}
