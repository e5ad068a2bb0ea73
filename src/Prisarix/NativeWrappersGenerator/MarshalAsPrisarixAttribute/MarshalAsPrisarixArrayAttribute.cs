using System;

namespace Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute
{
    /// <summary>
    /// Tells the wrapper generator how an array parameter or an array field of a native structure
    /// is laid out, and which exports of which native library make and free the native array.
    /// Attributes with equal values share one array helper in a generated wrapper.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field)]
    public sealed class MarshalAsPrisarixArrayAttribute : Attribute
    {
        /// <param name="nativeArrayType">Layout of the native array.</param>
        /// <param name="libraryName">Native library that exports both functions, e.g. "CwCenterCore.dll".</param>
        /// <param name="creatingMethod">Export that makes a native array of a given size.</param>
        /// <param name="deletingMethod">Export that frees a native array made by <paramref name="creatingMethod"/>.</param>
        public MarshalAsPrisarixArrayAttribute(
            NativeArrayType nativeArrayType,
            string libraryName,
            string creatingMethod,
            string deletingMethod)
        {
            NativeArrayType = nativeArrayType;
            LibraryName = libraryName;
            CreatingMethod = creatingMethod;
            DeletingMethod = deletingMethod;
        }

        public NativeArrayType NativeArrayType { get; }

        public string LibraryName { get; }

        public string CreatingMethod { get; }

        public string DeletingMethod { get; }
    }
}
