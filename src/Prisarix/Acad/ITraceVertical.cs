/*
 * Describes a vertical trace that is both a trace object and a node. It carries fixed-end flags,
 * up and down heights, and a joint behaviour. Type objects name the joint, segment, linkup,
 * cutting-segment and consumer kinds of its vertical structure, and a callback receives vertical
 * structure updates by thread id.
 */
using System.Collections.Generic;
using Prisarix.Acad.NetBuilder;

namespace Prisarix.Acad;

public interface ITraceVertical : ITraceObject, IAcadNode
{
    bool IsFixedDown { get; }
    bool IsFixedUp { get; }
    double UpHeight { get; set; }
    double DownHeight { get; set; }

    [System.Obsolete] ITraceVertical GetFarLink(bool isUpLevel);

    List<IJointObject> GetVerticalStructMainObjectJoints();
    System.Type VerticalStructJointType { get; }
    System.Type VerticalStructSegmentType { get; }
    System.Type VerticalStructLinkupType { get; }
    System.Type VerticalStructCuttingSegmentType { get; }
    System.Type VerticalStructConsumerType { get; }
    VerticalStructJointBehaviour VerticalStructJointRequired { get; }
    void OnVerticalStructUpdate(string threadId);
    IVerticalStructHorizontalTraceResolver HorizontalTraceResolver { get; }

    /// <summary> All trace joints. For compatibility with MMS.</summary>
    IReadOnlyList<IDataJoint> Joints { get; }
}
