/*
 * Implements both IWoContourData and IWoContourDataSimplified with a public IntPtr _instance that
 * is IntPtr.Zero until set, three ArxArrayUtils fields and a private IntPtr _originalVTables.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.Interface;

namespace CppInterop
{
    public class WoContourDataImplementation : IWoContourData, IWoContourDataSimplified
    {
        public IntPtr _instance;
        /// <summary>
        /// The three ArxArrayUtils fields have no access modifier, so each is private to this
        /// class.
        /// </summary>
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateWlPoint3dArray_DeleteWlPoint3dArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateIntArray_DeleteIntArray;
        ArxArrayUtils _arxArrayUtils_StringArxArray_CwCenterCore_dll_CreateCstrArray_DeleteCstrArray;
        private IntPtr _originalVTables;
    }
}
