/*
 * Declares the native project service. It covers opening, saving and closing a project, adding,
 * removing and listing papers, paper visibility and PaperData, paper formats, and access to the
 * CAD window. Papers are addressed either by name or by an int id, and GetPaperId and GetPaperName
 * convert between the two. Most operations return an ErrCode, while state checks return a bool.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using System;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface IEngProjectService : IWlAppModuleComponent
    {
        /// <summary>
        /// File names go in as a Cstr array built through CwCenterCore.dll.
        /// </summary>
        ErrCode OpenProject([MarshalAsPrisarixArray(NativeArrayType.WlCstr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray"), Ref] string[] fNames);
        ErrCode CloseProject();
        ErrCode SaveProject();
        bool IsProjectOpened();


        ErrCode AddNewPaper([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string fileName, [MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string tmplName);
        ErrCode AddExistingPaper([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string fileName);
        ErrCode RemPaper([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string name);
        /// <summary>
        /// This overload removes the paper by its int id instead of by its name.
        /// </summary>
        ErrCode RemPaper(int id);
        /// <summary>
        /// Names and ids come back as two separate out arrays: the names as a Cstr array and the
        /// ids as an int array, each with its own CwCenterCore.dll create and delete functions.
        /// </summary>
        ErrCode GetPaperList([MarshalAsPrisarixArray(NativeArrayType.WlCstr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] paperNames, [MarshalAsPrisarixArray(NativeArrayType.Wl, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")] out int[] paperIds);
        bool HasPaper(int paperId);
        bool CheckCanOpenFile([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string fileName);

        int GetPaperId([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string name);
        void GetPaperName(int id, [MarshalAsPrisarixString(NativeStringType.Cstr)] out string name);

        ErrCode ShowPaperInner([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string name);
        ErrCode HidePaper([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string name);
        bool IsPaperVisible([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string name);
        bool isCurrentPageInProject();
        bool IsQuiescentState();
        bool IsCurPaperPrisarix();
        bool IsClosePossible();

        /// <summary>
        /// PaperData here is read and written by paper name, not for a single document as in
        /// ICwDatabaseInfo.
        /// </summary>
        ErrCode GetPaperData([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string paperName, out PaperData data);
        ErrCode SetPaperData([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string paperName, [Ref] PaperData data);
        ErrCode GetPaperFormats([MarshalAsPrisarixArray(NativeArrayType.WlCstr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] formats);
        /// <summary>
        /// The width and height of the named format come back through the two out doubles.
        /// </summary>
        ErrCode GetPaperFormat([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string fName, out double width, out double height);

        void ActivateCadWindowInner();
        IntPtr GetCadWindowHandle();
        void LockProjectDocs();
        void UnlockProjectDocs();
    }
}
