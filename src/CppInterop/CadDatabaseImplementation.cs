/*
 * Implements ICadDatabase and IObject with a public IntPtr _instance that is IntPtr.Zero until
 * assigned.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.Interface;

namespace CppInterop
{
    public class CadDatabaseImplementation : ICadDatabase, IObject
    {
        public IntPtr _instance;
        private IntPtr _originalVTables;
    }
}
