/*
 * Defines one trace segment as net data that also serves as an IDijkstraSegment. It carries an id,
 * a length, a name, the real trace, a canal and the groups passing through. An internal builder
 * fills a trace's segments.
 */
using System.Collections.Generic;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.BuildingModel;
using Prisarix.Common.Nets;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface ITraceSegment : IAcadData, IDijkstraSegment
{
    int SegmentId { get; set; }
    bool IsNamedProcessed { get; set; }
    string TraceName { get; set; }
    IAcadObject RealTrace { get; }
    bool IsLeafObjectSegment { get; }
    /// <summary>
    /// T must be a class with a public parameterless constructor.
    /// </summary>
    T Content<T>() where T : class, new();
    double SegmentLength { get; set; }
    ICanalObject Canal { get; }

    /// <summary>
    /// The groups (feeders, canals' groups) whose ways run through the segment.
    /// </summary>
    HashSet<object> Groups { get; }
}

internal interface ITraceSegmentBuilder
{
    void BuildSegments(IAcadTrace trace);
}
