namespace Prisarix.Acad;

/// <summary>
/// A joint of the net drawn in the drawing: the point where traces meet, with its position and
/// the vertical traces that pass through it.
/// </summary>
public interface IAcadJoint : IAcadNode, IJointObject
{
	/// <summary>
	/// The vertical traces among the joint's nodes.
	/// </summary>
	ITraceVertical[] GetVerticalTraces();

	/// <summary>
	/// Height of the joint inside the case it belongs to.
	/// </summary>
	double CaseJointHeight { get; set; }
}
