/*
 * Declares a native component that builds a table from a table file name, a header string and an
 * ArrayOfStringDto data array, scaled by scaleFactor. The data array is passed in using the
 * ArrayOfStringDto create/delete pair from CwCenterCore.dll. The two CreateTable overloads differ
 * only in the extra Point3d position taken by the second.
 */
using Prisarix.Acad.Interop.Dto;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ICwCadTableGenerator : IWlAppModuleComponent
    {
        ErrCode CreateTable([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string tableFileName,
                            [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string header,
                            [MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                    "CwCenterCore.dll",
                    "CreateArrayOfStringDtoArray",
                    "DeleteArrayOfStringDtoArray"), Ref] ArrayOfStringDto[] data,
                            double scaleFactor);

        /// <summary>
        /// scaleFactor is a plain double, and tablePos is passed by value, unlike the Ref-marked
        /// string and array inputs.
        /// </summary>
        ErrCode CreateTable([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string tableFileName,
                            [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string header,
                            [MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                         "CwCenterCore.dll",
                         "CreateArrayOfStringDtoArray",
                         "DeleteArrayOfStringDtoArray"), Ref] ArrayOfStringDto[] data,
                            double scaleFactor,
                            Point3d tablePos);
    }
}
