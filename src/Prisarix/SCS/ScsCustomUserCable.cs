/*
 * A user cable bound to an Acad net that stores master and out references, connection type and
 * application type. The owner constructor takes the owner's net and points both references at the
 * owner. The net constructor points both references at the new cable itself. The obsolete GlobalId
 * properties stay marked for storage next to the references, while SegId carries no Ugo attribute.
 */
using System;
using Prisarix.Acad;
using Prisarix.Studio;

namespace Prisarix.SCS
{
	[UgoType(2090, Version = Version)]
	public sealed class ScsCustomUserCable : INetObject
	{
		public const int Version = 1;

		private IAcadNet _net;

		public ScsCustomUserCable(INetObject owner)
		{
			Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
			_net = owner.Net;
			MasterIdRef = new AcadObjectRef(owner);
			OutIdRef = new AcadObjectRef(owner);
		}

		public ScsCustomUserCable(IAcadNet net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
			_net = net;
			MasterIdRef = new AcadObjectRef(this);
			OutIdRef = new AcadObjectRef(this);
		}
		
		[Obsolete]
		[UgoProperty]
		public GlobalId MasterId { get; set; }

		[UgoProperty(PrpType = PropertyType.Ref)]
		public AcadObjectRef MasterIdRef { get; set; }

		[Obsolete]
		[UgoProperty]
		public GlobalId OutId { get; set; }

		[UgoProperty(PrpType = PropertyType.Ref)]
		public AcadObjectRef OutIdRef { get; set; }

		[UgoProperty]
		public CableTypeEnum ConnectionType { get; set; }

		[UgoProperty]
		public ApplicationTypeEnum AppType { get; set; }

		public GlobalId SegId { get; set; }

		/// <summary> Связанный асад </summary>
		public IAcadNet Net
		{
			get { return _net; }
		}
	}
}
