/*
 * Implements IWoBlockObject with a public IntPtr _instance, which is IntPtr.Zero until assigned,
 * and one private ArxArrayUtils field.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.Interface;

namespace CppInterop
{
    public class WoBlockObjectImplementation : IWoBlockObject
    {
        public IntPtr _instance;
        ArxArrayUtils _arxArrayUtils_StringArxArray_CwCenterCore_dll_CreateCstrArray_DeleteCstrArray;
        private IntPtr _originalVTables;
    }
}
