/*
 * One report row for native code, laid out sequentially with 8-byte packing. Its strings cross as
 * a native array made and freed by named library exports, and it carries four formatting flags.
 */
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using System.Runtime.InteropServices;

namespace Prisarix.Acad;

[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct ReportRecordDto
{
    [MarshalAsPrisarixArray(NativeArrayType.CrClsArray,
                            "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")]
    public string[] DataArr;
    public bool IsNumerical;
    public bool IsSpace;
    public bool IsUnderline;
    public bool IsChapter;
}
