/*
 * Joint node whose Position is copied from AreaPosition on Attach and afterwards held only
 * locally. GetVerticalTraces filters Nodes down to vertical traces, and DijkstraId is a plain
 * stored value for IDijkstraJoint.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Nets;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public class AcadJoint: AcadNode, IAcadJoint
{
	public new const int Version = 3;

	public AcadJoint(IAcadNet net) : base(net)
	{
	}

	public override void Attach(IWsWoWrapper wo)
	{
		base.Attach(wo);
		Position = AreaPosition;
	}

	public Point3d Position
	{
		get;
		set;
	}
	public ITraceVertical[] GetVerticalTraces()
	{
		var result = new List<ITraceVertical>();
		foreach (var node in Nodes.OfType<ITraceObject>().OfType<ITraceVertical>())
		{
			result.Add(node);
		}
		return result.ToArray();
	}

	int IDijkstraJoint.DijkstraId
	{
		get;
		set;
	}

	public double CaseJointHeight
	{
		get;
		set;
	}
}
