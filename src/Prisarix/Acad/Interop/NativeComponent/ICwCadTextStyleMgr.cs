/*
 * Declares the native text-style component. Its list, clone, load and delete calls report an
 * ErrCode, while its style getters return a name through an out string or return an ObjectId
 * directly. String arrays cross as a Cstr array that is created and freed by the CwCenterCore.dll
 * functions named on the parameter.
 */
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ICwCadTextStyleMgr : IWlAppModuleComponent
    {
        ErrCode GetDbTextStyles([MarshalAsPrisarixArray(NativeArrayType.WlCstr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] textStyleArr);
        ErrCode GetCurDocTextStyles([MarshalAsPrisarixArray(NativeArrayType.WlCstr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] textStyleArr);
        ErrCode CloneTextStyleToDb([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string styleName);
        /// <summary>
        /// This overload takes an explicit CadDatabasePtr; the one below it takes only the style
        /// name.
        /// </summary>
        ErrCode CloneTextStyleFromDb([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string styleName, [Ref] CadDatabasePtr pDb);
        ErrCode CloneTextStyleFromDb([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string styleName);
        ErrCode LoadTextStyleToCurrentDocument([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string styleName);
        ErrCode DeleteTextStyleFromDb([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string styleName);

        void ShowTextStyleDlg();

        /// <summary>
        /// Three getter pairs follow, and each pair reports one style twice: its name through an
        /// out string and its ObjectId as the return value.
        /// </summary>
        void GetTextNoteStyleName([MarshalAsPrisarixString(NativeStringType.Cstr)] out string name);
        ObjectId GetTextNoteStyleId();

        void GetCircleTextStyleName([MarshalAsPrisarixString(NativeStringType.Cstr)] out string name);
        ObjectId GetCircleTextStyleId();

        void GetTextElementStyleName([MarshalAsPrisarixString(NativeStringType.Cstr)] out string name);
        ObjectId GetTextElementStyleId();
    }
}
