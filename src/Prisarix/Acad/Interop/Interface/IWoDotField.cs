/*
 * Declares the native API of a dot field: a set of points, each with a tooltip and red, green and
 * blue values in separate int arrays. SetData and GetData move all five arrays in one call through
 * native C and CStr arrays from CwCenterCore.dll. The other members cover dot size and height, the
 * object position, an int field mode and border visibility.
 */
using Prisarix.Utils.Point3d;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    [NativeAPI]
    public interface IWoDotField
    {
        /// <summary>
        /// Points travel as a Point3d C array and tooltips as a CStr string array. rArr, gArr and
        /// bArr each carry one colour channel as int arrays built by CreateIntArray.
        /// </summary>
        ErrCode SetData([MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] [Ref] Point3d[] points,
                    [MarshalAsPrisarixArray(NativeArrayType.CStr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] [Ref] string[] tooltips,
                    [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")] [Ref] int[] rArr,
                    [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")] [Ref] int[] gArr,
                    [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")] [Ref] int[] bArr);

        ErrCode GetData([MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] points,
                    [MarshalAsPrisarixArray(NativeArrayType.CStr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] tooltips,
                    [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")] out int[] rArr,
                    [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")] out int[] gArr,
                    [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")] out int[] bArr);

        /// <summary>
        /// Reads one dot's tooltip by index without fetching all five arrays through GetData.
        /// </summary>
        void GetDotTooltip(int index, [MarshalAsPrisarixString] out string text);
        void SetDotSize(double dotSize);
        double GetDotSize();
        void SetWoPosition([Ref] Point3d pos);
        /// <summary>
        /// The field mode is a plain int, so no enum limits the values passed across.
        /// </summary>
        void SetFieldMode(int mode);
        int GetFieldMode();
        /// <summary>
        /// The position is set without a result code but read back with one, through an out
        /// Point3d.
        /// </summary>
        ErrCode GetWoPosition(out Point3d pos);
        void SetDotHeight(double dotHeight);
        double GetDotHeight();
        void SetBorderVisibility(bool borderVisibility);
        bool GetBorderVisibility();
    }
}
