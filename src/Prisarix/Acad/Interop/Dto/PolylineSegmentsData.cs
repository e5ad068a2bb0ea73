using System.Collections.Generic;

namespace Prisarix.Acad.Interop.Dto;

/// <summary>
/// The segments of a polyline contour with the block and the layer it belongs to.
/// </summary>
public sealed class PolylineSegmentsData
{
    public PolylineSegmentsData(ObjectId blockId, ObjectId layerId)
    {
        BlockId = blockId;
        LayerId = layerId;
    }

    public ObjectId BlockId { get; }

    public ObjectId LayerId { get; }

    /// <summary>
    /// Segments in the order of the contour.
    /// </summary>
    public List<ContourSegmentElement> Segments { get; set; } = new List<ContourSegmentElement>();
}
