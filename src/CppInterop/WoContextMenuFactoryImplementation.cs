/*
 * Implements IWoContextMenuFactory with a public IntPtr _instance that is IntPtr.Zero until
 * assigned.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.NativeComponent;

namespace CppInterop
{
    public class WoContextMenuFactoryImplementation : IWoContextMenuFactory
    {
        public IntPtr _instance;
        private IntPtr _originalVTables;
    }
}
