using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// Where the signals of a built layout stand: the device and the cabinet
/// it is wired to, on which port, and the plate behind it. The settled
/// counterpart of <see cref="SignalPlaces"/>, which knows the device only.
/// </summary>
public static class SignalStands
{
	/// <summary>
	/// The stand of every signal of <paramref name="layout"/>: the UEM node
	/// controller, the node controller and modules of a UEM cabinet, or
	/// the controller and modules of a substation cabinet.
	/// </summary>
	public static ConstantDictionary<SignalKey, SignalStand> Of(CabinetLayout layout)
	{
		Guard.ThrowIf.Argument.IsNull(layout);

		// The third delegate builds a stand for a signal on a port, and an empty marking becomes a
		// null plate. The fourth builds a stand with neither port nor plate.
		return SignalSeats.Of(
			DevicesOf(layout),
			device => device.Fill,
			(device, port, placed) => new SignalStand(
				device.Address,
				device.Cabinet,
				port.Label,
				placed.Marking.Length == 0 ? null : placed.Marking),
			device => new SignalStand(device.Address, device.Cabinet, null, null));
	}

	/// <summary>
	/// Every device of the layout: its address, the cabinet it stands in
	/// and its fill — the devices of the black box stand in no cabinet.
	/// </summary>
	private static IEnumerable<LaidDevice> DevicesOf(CabinetLayout layout) => NodeDevicesOf(
			layout.BlackBox.NodeControllers,
			cabinet: null)
		.Concat(layout.Cabinets.SelectMany(contents =>
			NodeDevicesOf(contents.NodeControllers, contents.Cabinet)
				.Concat(CabinetDevicesOf(contents))));

	/// <summary>
	/// Black-box controllers pass a null cabinet. Each controller is listed before its own modules.
	/// </summary>
	private static IEnumerable<LaidDevice> NodeDevicesOf(
		ImmutableArray<NodeController> controllers,
		DbAsuCabinet? cabinet) =>
		controllers.SelectMany(controller => controller.Modules.Select(module =>
			new LaidDevice(module.Position, cabinet, module.Fill))
			.Prepend(new LaidDevice(controller.Position, cabinet, controller.Fill)));

	/// <summary>
	/// Cabinet devices get their address from the cabinet and the device row, the same way
	/// SignalPlaces addresses them.
	/// </summary>
	private static IEnumerable<LaidDevice> CabinetDevicesOf(CabinetContents contents) =>
		contents.ProjectControllers.SelectMany(controller => controller.Modules.Select(module =>
			new LaidDevice(
				CabinetDeviceAddresses.Of(contents.Cabinet, module.Row),
				contents.Cabinet,
				module.Fill))
			.Prepend(new LaidDevice(
				CabinetDeviceAddresses.Of(contents.Cabinet, controller.Row),
				contents.Cabinet,
				controller.Fill)));

	/// <summary>
	/// A device that signals lie on, and the cabinet it stands in.
	/// </summary>
	private sealed record LaidDevice(
		string Address,
		DbAsuCabinet? Cabinet,
		ControllerFill Fill);
}
