/*
 * Implements IWoEventSink and IWlAppModuleComponent with a public IntPtr _instance that is
 * IntPtr.Zero until set, five ArxArrayUtils fields and a private IntPtr _originalVTables.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.NativeComponent;

namespace CppInterop
{
    public class WoEventSinkImplementation : IWoEventSink, IWlAppModuleComponent
    {
        public IntPtr _instance;
        /// <summary>
        /// None of these five ArxArrayUtils fields has an access modifier, so all are private to
        /// this class and cannot be reached through _instance's public surface.
        /// </summary>
        ArxArrayUtils _arxArrayUtils_StringArxArray_CwCenterCore_dll_CreateCstrArray_DeleteCstrArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateWoEventMovedArray_DeleteWoEventMovedArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateWoEventGrippedArray_DeleteWoEventGrippedArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateWoEventCopiedArray_DeleteWoEventCopiedArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateWoEventErasedArray_DeleteWoEventErasedArray;
        private IntPtr _originalVTables;
    }
}
