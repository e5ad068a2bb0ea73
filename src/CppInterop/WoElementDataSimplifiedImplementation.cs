/*
 * Implements IWoElementDataSimplified over a public IntPtr _instance, which is IntPtr.Zero until
 * set, plus one private ArxArrayUtils field.
 */
using System;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Interop.Interface;

namespace CppInterop
{
    public class WoElementDataSimplifiedImplementation : IWoElementDataSimplified
    {
        public IntPtr _instance;
        ArxArrayUtils _arxArrayUtils_ArxArray_CwCenterCore_dll_CreateThreadSegmentArray_DeleteThreadSegmentArray;
        private IntPtr _originalVTables;
    }
}
