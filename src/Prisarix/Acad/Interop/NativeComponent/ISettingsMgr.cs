/*
 * Declares the native settings manager, which maps a setting name to a text style and a text
 * height. Setters and getters take that name first, getters return their values through out
 * parameters, and every call reports an ErrCode. Save, LoadSettings and LoadTextStyleInfo take no
 * arguments.
 */
using Prisarix.Acad.Interop.Dto;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ISettingsMgr : IWlAppModuleComponent
    {
        /// <summary>
        /// This overload adds a needCheckStyle flag; the one below takes only the name and the
        /// style.
        /// </summary>
        ErrCode SetTextStyle([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string name, [MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string styleName, bool needCheckStyle);
        ErrCode SetTextStyle([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string name, [MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string styleName);
        ErrCode SetTextHeight([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string name, double height);

        ErrCode Save();

        ErrCode GetTextStyle([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string name, [MarshalAsPrisarixString(NativeStringType.Cstr)] out string styleName);
        /// <summary>
        /// The full list comes back as TextStyleDto records in a Wl array that CwCenterCore.dll
        /// creates and deletes.
        /// </summary>
        ErrCode GetTextStyles([MarshalAsPrisarixArray(NativeArrayType.Wl, "CwCenterCore.dll", "CreateTextStyleArray", "DeleteTextStyleArray")] out TextStyleDto[] list);
        ErrCode GetTextHeight([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string name, out double height);

        ErrCode LoadSettings();
        /// <summary>
        /// This call takes a document name, a description name and a text size together.
        /// </summary>
        ErrCode InsertTextStyle([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string docName, [MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string docDescName, double textSize);
        ErrCode LoadTextStyleInfo();

        ErrCode LoadTextStyleToCurrentDocument([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string textStyle);
    }
}
