/*
 * Implements IWoBankCollection and IWlAppModuleComponent with a public IntPtr _instance that is
 * IntPtr.Zero until set, three ArxArrayUtils fields and a private IntPtr _originalVTables.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.NativeComponent;

namespace CppInterop
{
    public class WoBankCollectionImplementation : IWoBankCollection, IWlAppModuleComponent
    {
        public IntPtr _instance;
        /// <summary>
        /// The three ArxArrayUtils fields have no access modifier, so each is private to this
        /// class.
        /// </summary>
        ArxArrayUtils _arxArrayUtils_StringArxArray_CwCenterCore_dll_CreateCstrArray_DeleteCstrArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateGlobalIdArray_DeleteGlobalIdArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateObjectIdArray_DeleteObjectIdArray;
        private IntPtr _originalVTables;
    }
}
