/*
 * Implements IWoConnectorDataSimplified over a public IntPtr _instance, which is IntPtr.Zero until
 * set, plus two ArxArrayUtils fields.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.Interface;

namespace CppInterop
{
    public class WoConnectorDataSimplifiedImplementation : IWoConnectorDataSimplified
    {
        public IntPtr _instance;
        /// <summary>
        /// Neither ArxArrayUtils field has an access modifier, so both are private.
        /// </summary>
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateThreadSegmentArray_DeleteThreadSegmentArray;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateWlPoint3dArray_DeleteWlPoint3dArray;
        private IntPtr _originalVTables;
    }
}
