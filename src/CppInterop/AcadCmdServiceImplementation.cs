/*
 * Implements IAcadCmdService and IWlAppModuleComponent over a public IntPtr _instance, which is
 * IntPtr.Zero until set, plus one private ArxArrayUtils field.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.NativeComponent;

namespace CppInterop
{
    public class AcadCmdServiceImplementation : IAcadCmdService, IWlAppModuleComponent
    {
        public IntPtr _instance;
        ArxArrayUtils _arxArrayUtils_StringArxArray_CwCenterCore_dll_CreateCstrArray_DeleteCstrArray;
        private IntPtr _originalVTables;
    }
}
