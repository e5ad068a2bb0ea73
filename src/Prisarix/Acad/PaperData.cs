/*
 * Paper settings laid out sequentially with 8-byte packing for native code: id, unit, scale, view
 * kind, and a name marshaled as a UTF-8 string.
 */
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using System;
using System.Runtime.InteropServices;

namespace Prisarix.Acad;

[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct PaperData
{
    public Int32 PaperId;
    public Double AcadUnit;
    public Double PaperScale;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string PaperName;
    public ViewsEnum PaperViewId;
}
