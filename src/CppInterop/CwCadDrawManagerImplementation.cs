/*
 * Implements ICwCadDrawManager and IWlAppModuleComponent with a public IntPtr _instance that stays
 * IntPtr.Zero until set, eight ArxArrayUtils fields and a private IntPtr _originalVTables.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.NativeComponent;

namespace CppInterop
{
    public class CwCadDrawManagerImplementation : ICwCadDrawManager, IWlAppModuleComponent
    {
        public IntPtr _instance;
        /// <summary>
        /// None of the ArxArrayUtils fields below has an access modifier, so all eight are private
        /// to this class and are not part of its public surface.
        /// </summary>
        ArxArrayUtils _arxArrayUtils_StringArxArray_CwCenterCore_dll_CreateCstrArray_DeleteCstrArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateWlPoint3dArray_DeleteWlPoint3dArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateObjectIdArray_DeleteObjectIdArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateIntArray_DeleteIntArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateSpdsRoomDataArray_DeleteSpdsRoomDataArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateContourSegmentArray_DeleteContourSegmentArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateBlockInfoArray_DeleteBlockInfoArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateShellEntityDtoArray_DeleteShellEntityDtoArray;
        private IntPtr _originalVTables;
    }
}
