/*
 * A native-marshalled polyline given as contour segments plus the ids of its block and layer. It
 * converts into PolylineSegmentsData.
 */
using System.Linq;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct PolylineSegments
{
    [MarshalAsPrisarixArray(NativeArrayType.ARRAY2_STRUCT, "CwCenterCore.dll", "CreateContourSegmentArray", "DeleteContourSegmentArray")]
    public ContourSegment[] Segments;

    public ObjectId BlockId;
    public ObjectId LayerId;

    /// <summary>
    /// BlockId and LayerId go to the constructor, and each segment is converted in order into the
    /// Segments list. A null Segments array makes Select throw.
    /// </summary>
    public PolylineSegmentsData ToPolylineSegmentsData() =>
        new(BlockId, LayerId)
        {
            Segments = Segments.Select(s => s.ToContourSegmentElement()).ToList()
        };
}
