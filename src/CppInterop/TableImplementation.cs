/*
 * Implements ITable, IBlock, IWidget and IObject with a public IntPtr _instance, IntPtr.Zero until
 * assigned.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.Interface;

namespace CppInterop
{
    public class TableImplementation : ITable, IBlock, IWidget, IObject
    {
        public IntPtr _instance;
        private IntPtr _originalVTables;
    }
}
