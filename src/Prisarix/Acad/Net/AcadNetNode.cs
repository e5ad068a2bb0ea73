#nullable enable
using System.Collections.Generic;
using Prisarix.Common.Nets;
using Prisarix.Utils;

namespace Prisarix.Acad.Net;

/// <summary>
/// Клас вузла мережі
/// </summary>
public class AcadNetNode : INetNode
{
	/// <summary>
	/// Encapsulates a new instance of the AcadNetNode class accessing the specified network
	/// </summary>
	/// <param name="net">The network to which it refers</param>
	public AcadNetNode(IAcadNet net)
	{
		// Net is assigned before the null check, but the check still throws before the node is
		// usable.
		Net = net;
		Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		Edges = new List<IEdge>();
		// The node list knows its owner, so adjacent nodes can be tied back to this node.
		Nodes = new NodeListWithOwner(this);
	}
	/// <summary>
	/// Adjacent edges
	/// </summary>
	public List<IEdge> Edges { get; }

	#region Implementation of INode

	/// <summary>
	/// All resulting adjacent nodes
	/// </summary>
	public NodeListWithOwner Nodes { get; }

	/// <summary>
	/// Mesh from which the node was created
	/// </summary>
	public IAcadNet Net { get; }

	#endregion

	#region Implementation of INetNode

	/// <summary>
	/// The adjacent edge from which the iterator came to this node
	/// </summary>
	public IEdge? PrevStep { get; set; }

	#endregion
}
