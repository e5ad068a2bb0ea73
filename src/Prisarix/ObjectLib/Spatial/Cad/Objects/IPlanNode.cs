using Prisarix.Acad;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// A plan item drawn in the CAD document (a place, room, mark or sign): the spatial model object
/// it stands for, the hash of the model data it was drawn from, and its pose on the sheet.
/// </summary>
public interface IPlanNode : IAcadNode
{
    /// <summary>
    /// Table of the model object.
    /// </summary>
    string ObjectTable { get; set; }

    /// <summary>
    /// Id of the model object in its table.
    /// </summary>
    int ObjectId { get; set; }

    /// <summary>
    /// Part of the model object the node draws.
    /// </summary>
    int ObjectPart { get; set; }

    /// <summary>
    /// Hash of the model data the node was drawn from.
    /// </summary>
    string Hash { get; set; }

    /// <summary>
    /// Key of the model object.
    /// </summary>
    SpatialKey Key { get; }

    /// <summary>
    /// Position and rotation on the sheet.
    /// </summary>
    PlanPose Pose { get; }

    /// <summary>
    /// Sign and height of a standing sign; null for other nodes.
    /// </summary>
    SignStand? Stand { get; }

    /// <summary>
    /// Whether the node is drawn at the paper scale.
    /// </summary>
    bool IsDrawnAt(double paperScale);

    /// <summary>
    /// True when the node connects but has no connection point yet.
    /// </summary>
    bool LacksConnectionPoint { get; }

    void AddConnectionPoint();

    /// <summary>
    /// Whether the node already carries the body.
    /// </summary>
    bool Carries(PlanBody body);

    void ShowBody();

    /// <summary>
    /// Remembers the model object and the hash of its data.
    /// </summary>
    void Cache(SpatialKey key, string hash);

    /// <summary>
    /// Turns the node to the rotation in degrees.
    /// </summary>
    void Turn(double degrees);
}
