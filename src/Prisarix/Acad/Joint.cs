/*
 * Holds a joint's state within an IAcadNet: its trace type, which starts as MIDLE, its 3D
 * position, a vertical-structure linkup, a NotUseInVosLinking flag and a Dijkstra id.
 */
using JetBrains.Annotations;
using Prisarix.Acad.Emit;
using Prisarix.Acad.NetBuilder;
using Prisarix.Studio.DocCore;

namespace Prisarix.Acad
{
	[UgoType(155, Version = Version)]
	public sealed class Joint : AcadData,
		IDataJoint,
		IJointObject
	{
		[UgoProperty]
		public AcadJointType JointTraceType { get; set; } = AcadJointType.MIDLE;

		public Joint([NotNull] IAcadNet net) : base(net)
		{
		}

		public IVerticalStructLinkup Linkup { get; set; }

#pragma warning disable CA2227
		/// <summary>
		/// Only this and JointTraceType carry UgoProperty; Linkup and NotUseInVosLinking do not.
		/// </summary>
		[UgoProperty]
		public Utils.Point3d.Point3d Position { get; set; }
#pragma warning restore CA2227

		public bool NotUseInVosLinking { get; set; }
		public const int Version = 3;

		/// <summary>
		/// Implemented explicitly, so the id is reachable only through the Dijkstra joint
		/// interface.
		/// </summary>
		int Common.Nets.IDijkstraJoint.DijkstraId { get; set; }
	}
}
