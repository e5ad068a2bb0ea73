/*
 * Implements ISettingsMgr and IWlAppModuleComponent over a public IntPtr _instance, which is
 * IntPtr.Zero until set, plus two ArxArrayUtils fields.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.NativeComponent;

namespace CppInterop
{
    public class SettingsMgrImplementation : ISettingsMgr, IWlAppModuleComponent
    {
        public IntPtr _instance;
        /// <summary>
        /// Both ArxArrayUtils fields lack an access modifier, so they are private.
        /// </summary>
        ArxArrayUtils _arxArrayUtils_StringArxArray_CwCenterCore_dll_CreateCstrArray_DeleteCstrArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateTextStyleArray_DeleteTextStyleArray;
        private IntPtr _originalVTables;
    }
}
