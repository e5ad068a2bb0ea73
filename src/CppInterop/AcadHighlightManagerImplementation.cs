/*
 * Implements IAcadHighlightManager and IWlAppModuleComponent over a public IntPtr _instance, which
 * is IntPtr.Zero until set, plus two ArxArrayUtils fields.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.NativeComponent;

namespace CppInterop
{
    public class AcadHighlightManagerImplementation : IAcadHighlightManager, IWlAppModuleComponent
    {
        public IntPtr _instance;
        /// <summary>
        /// Neither ArxArrayUtils field has an access modifier, so both are private to this class.
        /// </summary>
        ArxArrayUtils _arxArrayUtils_StringArxArray_CwCenterCore_dll_CreateCstrArray_DeleteCstrArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateGlobalIdArray_DeleteGlobalIdArray;
        private IntPtr _originalVTables;
    }
}
