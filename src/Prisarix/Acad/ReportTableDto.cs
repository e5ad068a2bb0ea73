/*
 * A whole report table for native code, laid out sequentially with 8-byte packing. Its string
 * arrays and row records cross as native arrays made and freed by exported create and delete
 * functions, and its single strings cross as UTF-8. The remaining fields set line counts, styles,
 * heights and the first page number.
 */
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using System.Runtime.InteropServices;

namespace Prisarix.Acad;

[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct ReportTableDto
{
    [MarshalAsPrisarixArray(NativeArrayType.CrClsArray,
                            "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")]
    public string[] DataArr;
    /// <summary>
    /// These four flags match the ones on ReportRecordDto.
    /// </summary>
    public bool IsNumerical;
    public bool IsSpace;
    public bool IsUnderline;
    public bool IsChapter;
    /// <summary>
    /// The records cross as a blittable array, unlike the string arrays, through their own create
    /// and delete pair.
    /// </summary>
    [MarshalAsPrisarixArray(NativeArrayType.Blittable,
        "CwCenterCore.dll", "CreateReportRecordCollDtoArray", "DeleteReportRecordCollDtoArray")]
    public ReportRecordDto[] ReportRecords;
    [MarshalAsPrisarixArray(NativeArrayType.CrClsArray,
                            "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")]
    public string[] ColNames;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string RowPath;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string HeaderPath;
    public int PerStartLines;
    public int PerNextLines;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string NumberColName;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string PageFormat;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string FirstPage;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string OtherPage;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string ChapterStyle;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string ContentStyle;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string HeaderStyle;
    public double ChapterHeight;
    public double ContentHeight;
    public double HeaderHeight;
    public int StartingPageNumber;
}
