/*
 * Holds IFilterPropertyProvider implementations, each wrapping one contact group, hub or hub
 * output and exposing Visible computed from that object's current state. Constructors reject null,
 * so Visible can read the wrapped object directly. OpsStarBoxSlotSocketHubOut names
 * ReturnContactsOfHubOut in a DynamicPropertyFilter attribute, so ReturnContacts is shown only for
 * Indirect topology.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.Guard;
using Prisarix.OPS.Enums;


namespace Prisarix.OPS.Impl.Devices.BoxStuff.PropertyVisible
{
	public class PropertyVisible
	{
		public sealed class DeviceIsNotOpsBoxContactGroupAndBoxCableRoutingIsNotWithoutReturn : IFilterPropertyProvider
		{
			private readonly IOpsBoxContactGroup _group;
			public DeviceIsNotOpsBoxContactGroupAndBoxCableRoutingIsNotWithoutReturn(IOpsBoxContactGroup group)
			{
				ThrowIf.Argument.IsNull(group, nameof(group));
				_group = group;
			}
			public bool Visible
			{
				// True only when the group's device is not an OpsBoxContactGroup and the routing
				// is anything other than ExternalOrDirect.
				get { return !(_group.Device is OpsBoxContactGroup) && _group.BoxCableRouting != OpsBoxCableRoutingEnum.ExternalOrDirect; }
			}
		}
		public sealed class IsUseTogether : IFilterPropertyProvider
		{
			private readonly IOpsBoxContactGroup _group;
			public IsUseTogether(IOpsBoxContactGroup group)
			{
				ThrowIf.Argument.IsNull(group, nameof(group));
				_group = group;
			}
			public bool Visible
			{
				// True exactly when IsNotUseTogether is false for the same group, so the two
				// filters show complementary property sets.
				get { return _group.UseTogether; }
			}
		}
		public sealed class IsNotUseTogether : IFilterPropertyProvider
		{
			private readonly IOpsBoxContactGroup _group;
			public IsNotUseTogether(IOpsBoxContactGroup group)
			{
				ThrowIf.Argument.IsNull(group, nameof(group));
				_group = group;
			}
			public bool Visible
			{
				get { return !_group.UseTogether; }
			}
		}
		public sealed class BoxCableRoutingIsNotReturnCable : IFilterPropertyProvider
		{
			private readonly IOpsBoxContactGroup _group;
			public BoxCableRoutingIsNotReturnCable(IOpsBoxContactGroup group)
			{
				ThrowIf.Argument.IsNull(group, nameof(group));
				_group = group;
			}
			public bool Visible
			{
				// Hidden only for ReturnCable routing; every other routing value leaves the
				// property visible.
				get { return _group.BoxCableRouting != OpsBoxCableRoutingEnum.ReturnCable; }
			}
		}
		public sealed class ReturnContactsOfHub : IFilterPropertyProvider
		{
			private readonly IOpsStarBoxSlotSocketHub _hub;
			public ReturnContactsOfHub(IOpsStarBoxSlotSocketHub hub)
			{
				ThrowIf.Argument.IsNull(hub, nameof(hub));
				_hub = hub;
			}
			public bool Visible
			{
				// Same rule as ReturnContactsOfHubOut, but the topology is read from the hub
				// rather than from one of its outputs.
				get { return _hub.HubOutTopology == OpsHubOutTopology.Indirect; }
			}
		}
		public sealed class ReturnContactsOfHubOut : IFilterPropertyProvider
		{
			private readonly IOpsStarBoxSlotSocketHubOut _hubOut;
			public ReturnContactsOfHubOut(IOpsStarBoxSlotSocketHubOut hubOut)
			{
				ThrowIf.Argument.IsNull(hubOut, nameof(hubOut));
				_hubOut = hubOut;
			}
			public bool Visible
			{
				get { return _hubOut.HubOutTopology == OpsHubOutTopology.Indirect; }
			}
		}
	}
}
