/*
 * Declares the font and text-style operations that a native application-module component exposes
 * to managed code, with attributes describing how each parameter crosses the boundary. Strings
 * travel as handle strings. String arrays are described by the CreateCstrArray/DeleteCstrArray
 * pair exported from CwCenterCore.dll. Font and dimension-style lookups map names to ObjectIds and
 * back, with overloads that either take an explicit CadDatabasePtr or take none. Most members
 * return an ErrCode, but the void and bool members report no status code.
 */
using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ICwCadFontManager : IWlAppModuleComponent
    {
        /// <summary>
        /// The font list comes back through an out array built with the CwCenterCore.dll
        /// create/delete pair, which leaves the return value free to carry the ErrCode.
        /// </summary>
        ErrCode GetAcadFonts([MarshalAsPrisarixArray(NativeArrayType.PrisarixStringArray,
                    "CwCenterCore.dll",
                    "CreateCstrArray",
                    "DeleteCstrArray")] out string[] fontNames);
        ErrCode GetFontName(ObjectId fontId, [MarshalAsPrisarixString(NativeStringType.HandleString)] out string name);
        ErrCode GetFontId([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string name, out ObjectId fontId);
        bool IsAcadFont([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string fontName);

        void GetCurrentFontName([MarshalAsPrisarixString(NativeStringType.HandleString)] out string name);
        /// <summary>
        /// Height and width come back through out parameters, and the void return gives no status.
        /// textValue, fontName and fontHeight are the inputs the reported size depends on.
        /// </summary>
        void GetTextSize(out double height,
                        out double width,
                        [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string textValue,
                        [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string fontName,
                        double fontHeight);

        ErrCode GetFontName([Ref] CadDatabasePtr pDb, ObjectId fontId, [MarshalAsPrisarixString(NativeStringType.HandleString)] out string name);
        ErrCode GetFontId([Ref] CadDatabasePtr pDb, [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string name, out ObjectId fontId);
        ErrCode GetDimensionStyleName([Ref] CadDatabasePtr pDb, ObjectId fontId, [MarshalAsPrisarixString(NativeStringType.HandleString)] out string name);
        ErrCode GetDimensionStyleId([Ref] CadDatabasePtr pDb, [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string name, out ObjectId fontId);


        void GetTextStyles([Ref] CadDatabasePtr pCadDb,
                           [MarshalAsPrisarixArray(NativeArrayType.PrisarixStringArray,
                    "CwCenterCore.dll",
                    "CreateCstrArray",
                    "DeleteCstrArray")] out string[] textStyleArr);
        ErrCode DeleteTextStyleFromDb([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string textStyleFile,
                                      [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string styleName);
        /// <summary>
        /// Both database parameters have the same CadDatabasePtr type, so the compiler will not
        /// catch pCadDb and pCadDestDb being passed in the wrong order.
        /// </summary>
        ErrCode CloneTextStyle([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string styleName,
                              [Ref] CadDatabasePtr pCadDb,
                              [Ref] CadDatabasePtr pCadDestDb);
    }
}
