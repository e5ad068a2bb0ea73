/*
 * Trace view parameters for native code, sequential with 8-byte packing: start and end heights, a
 * UTF-8 thread id, CpIndex, three rotation angles, build and extension flags, and layer and handle
 * ids.
 */
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using System.Runtime.InteropServices;

namespace Prisarix.Acad;

[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct TraceViewInfo
{
    public double StartHeight;
    public double EndHeight;
    public bool UseConnectorHeight;
    [MarshalAsPrisarixString(NativeStringType.Std_UTF8)]
    public string ThreadId;
    public bool IsLastPointConnected;
    public double EndPointShift;
    public int CpIndex;
    public bool Rotate3DByUgo;
    public double AlphaRot;
    public double BetaRot;
    public double GammaRot;
    public bool IsBuildVertSegments;
    public bool IsVirtual;
    public bool IsNeedExtend;
    public ObjectId LayerId;
    public HandleId HandleId;
    public bool Is3DExtend;
}
