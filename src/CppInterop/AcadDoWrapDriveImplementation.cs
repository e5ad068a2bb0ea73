/*
 * Implements IAcadDoWrapDrive with a public IntPtr _instance that is IntPtr.Zero until assigned.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.Interface;

namespace CppInterop
{
    public class AcadDoWrapDriveImplementation : IAcadDoWrapDrive
    {
        public IntPtr _instance;
        private IntPtr _originalVTables;
    }
}
