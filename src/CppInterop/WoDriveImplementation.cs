/*
 * Implements IWoDrive with a public IntPtr _instance, IntPtr.Zero until assigned, and one private
 * ArxArrayUtils field.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.Interface;

namespace CppInterop
{
    public class WoDriveImplementation : IWoDrive
    {
        public IntPtr _instance;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateWoCpInfoArray_DeleteWoCpInfoArray;
        private IntPtr _originalVTables;
    }
}
