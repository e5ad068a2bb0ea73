/*
 * Groups small visibility filters, each a nested IFilterPropertyProvider that stores one socket,
 * notifier, camera, supply or sensor object given at construction. Visible is recomputed from that
 * object's current state on every read, so a filter follows later changes without being rebuilt.
 * Most constructors pass their argument to Guard.ThrowIf.Argument.IsNull before storing it;
 * OpsCableUnionManualFilter does not. The Notifier and SecurityCamera subclasses reuse a base
 * filter by unwrapping the tree floating item's inner object in the base call.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices;
using Prisarix.OPS.Impl.TreeFloatingWindowItems;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.Extensions;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Impl.PropertyVisible
{
	/// <summary>
	/// Has no members of its own and serves only as the outer class, so the filters are named as
	/// PropertyVisible.Name.
	/// </summary>
	public class PropertyVisible
	{
		public sealed class IsAddressTypeConnection : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public IsAddressTypeConnection(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			public bool Visible => _socket.AddressTypeConnection;
		}

		public sealed class DbIsSoundNotifier : IFilterPropertyProvider
		{
			private readonly IOpsNotifier _notifier;

			public DbIsSoundNotifier(IOpsNotifier notifier)
			{
				Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));

				_notifier = notifier;
			}

			/// <summary>
			/// Db is read without a null check, unlike the fire sensor filters, which treat a null
			/// Db as hidden.
			/// </summary>
			public bool Visible => _notifier.Db.IsSoundNotifier;
		}

		/// <summary>
		/// Left unsealed so that NotifierIsPowerSpl can reuse this check for the notifier wrapped
		/// in a tree item.
		/// </summary>
		public class IsPowerSpl : IFilterPropertyProvider
		{
			private readonly IOpsNotifier _notifier;

			public IsPowerSpl(IOpsNotifier notifier)
			{
				Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));

				_notifier = notifier;
			}

			public bool Visible => _notifier.IsPowerSPL;
		}

		public sealed class NotifierIsPowerSpl : IsPowerSpl
		{
			/// <summary>
			/// The base call reads notifier.Notifier before this body runs, so a null item is
			/// dereferenced there before the guard line is reached.
			/// </summary>
			public NotifierIsPowerSpl(IOpsNotifierTreeFloatingPpItem notifier) : base(notifier.Notifier)
			{
				Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
			}
		}

		public class IsSoundZoneSupported : IFilterPropertyProvider
		{
			private readonly IOpsNotifier _notifier;

			public IsSoundZoneSupported(IOpsNotifier notifier)
			{
				Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));

				_notifier = notifier;
			}

			/// <summary>
			/// Calls the notifier's IsSoundZoneSupported method on every read, so any cost of that
			/// method is paid each time visibility is queried.
			/// </summary>
			public bool Visible => _notifier.IsSoundZoneSupported();
		}

		public sealed class NotifierIsSoundZoneSupported : IsSoundZoneSupported
		{
			public NotifierIsSoundZoneSupported(IOpsNotifierTreeFloatingPpItem notifier) : base(notifier.Notifier)
			{
				Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
			}
		}

		public sealed class DbIsSoundNotifierAndIsCalcVoltageLoss : IFilterPropertyProvider
		{
			private readonly IOpsNotifier _notifier;

			public DbIsSoundNotifierAndIsCalcVoltageLoss(IOpsNotifier notifier)
			{
				Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));

				_notifier = notifier;
			}

			/// <summary>
			/// Needs both the Db sound-notifier flag and OpsSettingFields.CalcVoltageLoss, a value
			/// not tied to this notifier; changing it changes the result for every notifier, and
			/// &amp;&amp; skips reading it when the Db flag is false.
			/// </summary>
			public bool Visible => _notifier.Db.IsSoundNotifier && OpsSettingFields.CalcVoltageLoss;
		}

		public sealed class IsPowerSplAndDbIsSoundNotifier : IFilterPropertyProvider
		{
			private readonly IOpsNotifier _notifier;

			public IsPowerSplAndDbIsSoundNotifier(IOpsNotifier notifier)
			{
				Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));

				_notifier = notifier;
			}

			/// <summary>
			/// IsPowerSPL is tested first, so Db is read only for power-SPL notifiers.
			/// </summary>
			public bool Visible => _notifier.IsPowerSPL && _notifier.Db.IsSoundNotifier;
		}

		public sealed class ExternalCapacityIsNotZero : IFilterPropertyProvider
		{
			private readonly IOpsReservePowerSupply _supply;

			public ExternalCapacityIsNotZero(IOpsReservePowerSupply supply)
			{
				Guard.ThrowIf.Argument.IsNull(supply, nameof(supply));

				_supply = supply;
			}

			/// <summary>
			/// Uses EqualsWithEpsilon rather than !=, so a capacity that is zero up to
			/// floating-point rounding still counts as zero and hides the property.
			/// </summary>
			public bool Visible => !_supply.ExternalCapacity.EqualsWithEpsilon(0);
		}

		public sealed class BatteryConnectTypeIsCombination : IFilterPropertyProvider
		{
			private readonly IOpsReservePowerSupply _supply;

			public BatteryConnectTypeIsCombination(IOpsReservePowerSupply supply)
			{
				Guard.ThrowIf.Argument.IsNull(supply, nameof(supply));

				_supply = supply;
			}

			public bool Visible => _supply.BatteryConnectType == OpsBatteryConnectType.Combination;
		}

		public sealed class LinkTypeIsInterface : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public LinkTypeIsInterface(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			/// <summary>
			/// Each single LinkTypeIs filter matches one OpsLinkTypeEnum value. Because a socket
			/// has one LinkType at a time, at most one of the Interface, Bus, Port and Power
			/// filters is visible for it.
			/// </summary>
			public bool Visible => _socket.LinkType == OpsLinkTypeEnum.Interface;
		}

		public sealed class LinkTypeIsBus : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public LinkTypeIsBus(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			public bool Visible => _socket.LinkType == OpsLinkTypeEnum.Bus;
		}

		public sealed class LinkTypeIsPort : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public LinkTypeIsPort(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			public bool Visible => _socket.LinkType == OpsLinkTypeEnum.Port;
		}

		public sealed class LinkTypeIsPower : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public LinkTypeIsPower(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			public bool Visible => _socket.LinkType == OpsLinkTypeEnum.Power;
		}

		public sealed class LinkTypeIsBusOrPower : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public LinkTypeIsBusOrPower(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			public bool Visible
			{
				get
				{
					// LinkType is read once into a local, so both comparisons test the same value.
					OpsLinkTypeEnum linkType = _socket.LinkType;

					return linkType == OpsLinkTypeEnum.Bus || linkType == OpsLinkTypeEnum.Power;
				}
			}
		}

		public sealed class LinkTypeIsBusOrPowerAndCableConnection : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public LinkTypeIsBusOrPowerAndCableConnection(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			public bool Visible
			{
				get
				{
					IOpsSlotSocket? s = _socket;

					// True only for a cable connection whose link is Bus or Power. For example,
					// Cable with Port gives false, and a connection that is not a cable never
					// reaches the switch.
					if (s != null && s.ConnectionType == OpsSlotSocketConnectionType.Cable)
					{
						switch (s.LinkType)
						{
							case OpsLinkTypeEnum.Bus:
							case OpsLinkTypeEnum.Power:

								return true;
						}
					}

					return false;
				}
			}
		}

		public sealed class LinkTypeIsBusOrInterface : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public LinkTypeIsBusOrInterface(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			public bool Visible
			{
				get
				{
					OpsLinkTypeEnum linkType = _socket.LinkType;

					return linkType == OpsLinkTypeEnum.Bus || linkType == OpsLinkTypeEnum.Interface;
				}
			}
		}

		public sealed class LinkTypeIsBusAndAddressTypeIsLine : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public LinkTypeIsBusAndAddressTypeIsLine(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			/// <summary>
			/// Both conditions must hold; a Bus socket with Address10Bit addressing stays hidden,
			/// and so does a Line socket on a non-Bus link.
			/// </summary>
			public bool Visible => _socket.LinkType == OpsLinkTypeEnum.Bus && _socket.AddressType == OpsAddressTypeEnum.Line;
		}

		public sealed class LinkTypeIsBusAndAddressTypeIsLineAndIsNotThroughAddressing : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public LinkTypeIsBusAndAddressTypeIsLineAndIsNotThroughAddressing(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			public bool Visible
			{
				get
				{
					IOpsSlotSocket socket = _socket;

					// Adds one more condition to the Bus-and-Line check: a Bus Line socket with
					// ThroughAddressing switched on is hidden.
					return socket != null &&
					       socket.LinkType == OpsLinkTypeEnum.Bus &&
					       socket.AddressType == OpsAddressTypeEnum.Line &&
					       !socket.ThroughAddressing;
				}
			}
		}

		public sealed class LinkTypeIsBusAndAddressTypeIsAddressOrLine : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public LinkTypeIsBusAndAddressTypeIsAddressOrLine(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			public bool Visible
			{
				get
				{
					IOpsSlotSocket? socket = _socket;

					// Accepts Address10Bit or Line addressing only on a Bus link; other address
					// types and non-Bus links fall through to false.
					if (socket != null && socket.LinkType == OpsLinkTypeEnum.Bus)
					{
						switch (socket.AddressType)
						{
							case OpsAddressTypeEnum.Address10Bit:
							case OpsAddressTypeEnum.Line:
								return true;
						}
					}

					return false;
				}
			}
		}

		public sealed class IsControllerOrControlDeviceOwner : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public IsControllerOrControlDeviceOwner(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			/// <summary>
			/// Visible when the socket's owner implements IOpsControlDevice or IOpsController; a
			/// null ParentObject matches neither pattern and hides the property.
			/// </summary>
			public bool Visible => _socket.ParentObject is IOpsControlDevice or IOpsController;
		}

		public sealed class SlaveListCountNotEqualsZero : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public SlaveListCountNotEqualsZero(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			/// <summary>
			/// Any slave on the socket shows the property; an empty SlaveList hides it.
			/// </summary>
			public bool Visible => _socket.SlaveList.Count != 0;
		}

		public sealed class FarthestBorderDistanceIsLargerNearestBorderDistance : IFilterPropertyProvider
		{
			private readonly IOpsSecurityCamera _camera;

			public FarthestBorderDistanceIsLargerNearestBorderDistance(IOpsSecurityCamera camera)
			{
				Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

				_camera = camera;
			}

			/// <summary>
			/// The comparison is strict: a farthest distance of 10 with a nearest distance of 10
			/// gives false, while 12 against 10 gives true.
			/// </summary>
			public bool Visible => _camera.FarthestBorderDistance > _camera.NearestBorderDistance;
		}

		public sealed class FarthestBorderWidthIsLargerNearestBorderWidth : IFilterPropertyProvider
		{
			private readonly IOpsSecurityCamera _camera;

			public FarthestBorderWidthIsLargerNearestBorderWidth(IOpsSecurityCamera camera)
			{
				Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

				_camera = camera;
			}

			/// <summary>
			/// The same strict comparison as the distance filter, applied to widths; equal widths
			/// hide the property.
			/// </summary>
			public bool Visible => _camera.FarthestBorderWidth > _camera.NearestBorderWidth;
		}

		/// <summary>
		/// Visible = ((camera.db is null) || (camera.db.CameraType == OpsCameraTypeEnum.Complex))
		/// </summary>
		public class DbCameraIsNullOrTypeIsComplex : IFilterPropertyProvider
		{
			private readonly IOpsSecurityCamera _camera;

			public DbCameraIsNullOrTypeIsComplex(IOpsSecurityCamera camera)
			{
				Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

				_camera = camera;
			}

			/// <summary>
			/// The null test comes first, so CameraType is read only when a Db exists; Db is read
			/// twice, once for each check.
			/// </summary>
			public bool Visible => _camera.Db is null || _camera.Db.CameraType == OpsCameraTypeEnum.Complex;
		}

		public sealed class SecurityCameraDbIsNullOrTypeIsComplex : DbCameraIsNullOrTypeIsComplex
		{
			/// <summary>
			/// Unwraps the tree item's SecurityCamera in the base call, so the inherited Db check
			/// runs on the wrapped camera.
			/// </summary>
			public SecurityCameraDbIsNullOrTypeIsComplex(IOpsSecurityCameraTreeFloatingPpItem camera) : base(camera.SecurityCamera)
			{
				Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));
			}
		}

		public sealed class SlaveListCountNotEqualsZeroAndCableConnection : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public SlaveListCountNotEqualsZeroAndCableConnection(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			/// <summary>
			/// The slave count is checked first; ConnectionType is consulted only when the socket
			/// has at least one slave.
			/// </summary>
			public bool Visible => _socket.SlaveList.Count != 0 &&
			                       _socket.ConnectionType == OpsSlotSocketConnectionType.Cable;
		}

		public sealed class VirtualNotifierHasMainNotifiers : IFilterPropertyProvider
		{
			private readonly OpsVirtualNotifier _virtualNotifier;

			public VirtualNotifierHasMainNotifiers(OpsVirtualNotifier virtualNotifier)
			{
				Guard.ThrowIf.Argument.IsNull(virtualNotifier, nameof(virtualNotifier));

				_virtualNotifier = virtualNotifier;
			}

			/// <summary>
			/// Pairs with VirtualNotifierHasNotMainNotifiers: for the same HasNotifiers value,
			/// exactly one of the two filters is visible.
			/// </summary>
			public bool Visible => _virtualNotifier.HasNotifiers;
		}

		public sealed class VirtualNotifierHasNotMainNotifiers : IFilterPropertyProvider
		{
			private readonly OpsVirtualNotifier _virtualNotifier;

			public VirtualNotifierHasNotMainNotifiers(OpsVirtualNotifier virtualNotifier)
			{
				Guard.ThrowIf.Argument.IsNull(virtualNotifier, nameof(virtualNotifier));

				_virtualNotifier = virtualNotifier;
			}

			/// <summary>
			/// The negation of the filter above, so properties meant for a virtual notifier with no
			/// main notifiers appear only in that case.
			/// </summary>
			public bool Visible => !_virtualNotifier.HasNotifiers;
		}

		public sealed class FrequencyLevelsOfVoiceNotifier : IFilterPropertyProvider
		{
			private readonly OpsNotifierFrequencyLevels _frequencyLevels;

			public FrequencyLevelsOfVoiceNotifier(OpsNotifierFrequencyLevels frequencyLevels)
			{
				Guard.ThrowIf.Argument.IsNull(frequencyLevels, nameof(frequencyLevels));

				_frequencyLevels = frequencyLevels;
			}

			/// <summary>
			/// Only the VoiceNotifier type shows the property; frequency levels of any other
			/// notifier type hide it.
			/// </summary>
			public bool Visible => _frequencyLevels.NotifierType == OpsNotifierTypeEnum.VoiceNotifier;
		}

		public sealed class ConnectionTypeIsCable : IFilterPropertyProvider
		{
			private readonly IOpsSlotSocket _socket;

			public ConnectionTypeIsCable(IOpsSlotSocket socket)
			{
				Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

				_socket = socket;
			}

			public bool Visible => _socket.ConnectionType == OpsSlotSocketConnectionType.Cable;
		}

		public sealed class OpsCableUnionManualFilter : IFilterPropertyProvider
		{
			private readonly Interfaces.CableUnion.IOpsCableUnion _cableUnion;

			public OpsCableUnionManualFilter(Interfaces.CableUnion.IOpsCableUnion cableUnion)
			{
				// Stores the union without a guard, so a null argument is accepted here and
				// surfaces only when Visible dereferences it.
				_cableUnion = cableUnion;
			}

			/// <summary>
			/// Only the Manual union group type shows the property; every other CableUnionGroupType
			/// hides it.
			/// </summary>
			public bool Visible => _cableUnion.UnionType == Interfaces.CableUnion.CableUnionGroupType.Manual;
		}

		public sealed class OpsDeviceHasBattery : IFilterPropertyProvider
		{
			private readonly ICurrentProvider _currentProvider;

			public OpsDeviceHasBattery(ICurrentProvider currentProvider)
			{
				Guard.ThrowIf.Argument.IsNull(currentProvider, nameof(currentProvider));

				_currentProvider = currentProvider;
			}

			/// <summary>
			/// Follows the provider's IsBatterySupply flag each time it is read, so the property
			/// appears or disappears as that flag changes.
			/// </summary>
			public bool Visible => _currentProvider.IsBatterySupply;
		}

		public sealed class FirePointSensorHasBase : IFilterPropertyProvider
		{
			private readonly IOpsFireSensor _sensor;

			public FirePointSensorHasBase(IOpsFireSensor sensor)
			{
				Guard.ThrowIf.Argument.IsNull(sensor, nameof(sensor));

				_sensor = sensor;
			}

			/// <summary>
			/// Follows the sensor's HasBase flag at the moment of reading; nothing is cached.
			/// </summary>
			public bool Visible => _sensor.HasBase;
		}
	}
}
