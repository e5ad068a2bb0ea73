using System;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Links;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// The devices the blocks' links run between, with the addresses a tool result read names them by.
/// </summary>
/// <remarks>
/// Holds its own address table rather than going through the project's, so a name and the id a call then
/// addresses always come from the same read of the blocks.
/// </remarks>
public sealed partial class LinkedDevices
{
	/// <summary>
	/// The separator between the device's address and the label of its interface or port.
	/// </summary>
	private const char SlotSeparator = ':';

	/// <summary>
	/// How many addresses an error names.
	/// </summary>
	private const int MaxHints = 20;

	/// <summary>
	/// The address of each linked device, by its network key.
	/// </summary>
	private readonly ConstantDictionary<NetworkKey, string> _addresses;

	private LinkedDevices(DeviceNetwork network, ConstantDictionary<NetworkKey, string> addresses)
	{
		Network = network;
		_addresses = addresses;
	}

	/// <summary>
	/// The network the blocks' links build.
	/// </summary>
	public DeviceNetwork Network { get; }

	/// <summary>
	/// The linked devices of a project, taken from one read of its blocks.
	/// </summary>
	public static LinkedDevices Of(AsuProjectModel model)
	{
		Guard.ThrowIf.Argument.IsNull(model);

		var layout = model.Cabinets.Layout();
		var network = model.DeviceLinks.NetworkOf(layout);
		// TryAdd keeps the first address a key gets, so a controller listed both in the black box
		// and in a cabinet is named by the black-box entry.
		var addresses = ConstantDictionary.CreateBuilder<NetworkKey, string>(0);

		// Black-box controllers are added before cabinet ones, so on a shared key the black-box
		// position is the one kept.
		foreach (var controller in layout.BlackBox.NodeControllers.Concat(layout.Cabinets.SelectMany(contents => contents.NodeControllers)))
		{
			addresses.TryAdd(NetworkKey.Of(controller.Node, controller.Unit), controller.Position);
		}

		// Project controllers come after node controllers and cannot replace an address already
		// held for the same key.
		foreach (var projectController in layout.Cabinets.SelectMany(contents => contents.ProjectControllers))
		{
			addresses.TryAdd(NetworkKey.Of(projectController.Row), CabinetDeviceAddresses.Of(projectController.Row));
		}

		return new LinkedDevices(network, addresses.MoveToConstant());
	}

	/// <summary>
	/// What an interface or port is called when a result names one.
	/// </summary>
	public static string KindOf(NetworkSlot slot) => slot.Connection.TakesOneLink() ? "port" : "interface";

	/// <summary>
	/// One end of a link, the way the tools read addresses it.
	/// </summary>
	public string EndOf(LinkEnd end)
		=> AddressOf(end.Device) + SlotSeparator + (Network.Find(end.Device)?.Slot(end.SlotId)?.Label ?? string.Empty);

	/// <summary>
	/// One link, from one of its devices to the other.
	/// </summary>
	public string LinkOf(NetworkLink link, NetworkKey device)
	{
		Guard.ThrowIf.Argument.IsNull(link);

		// The device's own end is written first, so the same link reads in the opposite direction
		// from its other device.
		return EndOf(link.EndAt(device)) + " - " + EndOf(link.OtherThan(device));
	}

	/// <summary>
	/// The device a name or an address names, by the address a linked device is given.
	/// </summary>
	/// <exception cref="ToolFailure">No such address, a device that links through its host, or more than one device that links goes by it</exception>
	public NetworkDevice Find(AsuProjectModel model, string address)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		Guard.ThrowIf.Argument.IsNull(address);

		var wanted = address.Trim();

		// A slash marks a cabinet-device address, which is resolved through the project's own
		// table instead of this read's addresses.
		if (wanted.Contains('/'))
		{
			var row = CabinetDeviceAddresses.Find(model, wanted);
			var found = Network.Find(NetworkKey.Of(row));

			if (found is not null)
			{
				return found;
			}

			// A device with a host is reported through that host, so the error can point the
			// caller at the address that links.
			var host = row.Cabinet is { } cabinet
				? model.CabinetDevices.DevicesOf(cabinet).FirstOrDefault(other => other.DbId == row.HostId)
				: null;

			// not_found lists the addresses that do link; invalid_argument carries no hints
			// because it already names the host to use.
			throw host is null
				? new ToolFailure("not_found", CabinetDeviceAddresses.Of(row) + " links with nothing: get_links gives the devices that link", Addresses())
				: new ToolFailure("invalid_argument",
					$"{CabinetDeviceAddresses.Of(row)} hangs on {CabinetDeviceAddresses.Of(host)} and links through it: link {CabinetDeviceAddresses.Of(host)}");
		}

		// Every plain name is matched against the addresses held here, so a name never resolves to
		// a device from another read of the blocks.
		var matching = Network.Devices.Where(device => string.Equals(AddressOf(device.Key), wanted, StringComparison.CurrentCultureIgnoreCase))
			.ToImmutableArray();

		switch (matching.Length)
		{
			case 0:
				throw new ToolFailure("not_found", $"No device that links goes by '{wanted}': get_links gives the addresses", Addresses());
			case 1:
				return matching[0];
			default:
				throw new ToolFailure("ambiguous",
					$"Several devices that link go by '{wanted}'");
		}
	}

	/// <summary>
	/// The interface or port of a device a name names, in the label the tools read it by.
	/// </summary>
	/// <exception cref="ToolFailure">No interface or port by it, or more than one</exception>
	public NetworkSlot SlotOf(NetworkDevice device, string name)
	{
		Guard.ThrowIf.Argument.IsNull(device);
		Guard.ThrowIf.Argument.IsNull(name);

		var wanted = name.Trim();
		// The label is trimmed here but not in the not_found hints, so the hints show labels
		// exactly as they are stored.
		var matching = device.Slots.Where(slot => string.Equals(slot.Label.Trim(), wanted, StringComparison.CurrentCultureIgnoreCase))
			.ToImmutableArray();

		switch (matching.Length)
		{
			case 0:
				throw new ToolFailure("not_found", AddressOf(device.Key) + " has no interface or port '" + wanted + "'", device.Slots.Select(slot => slot.Label).ToImmutableArray());
			case 1:
				return matching[0];
			default:
				throw new ToolFailure("ambiguous", AddressOf(device.Key) + " has several interfaces or ports '" + wanted + "'");
		}
	}

	/// <summary>
	/// What an error adds, when the address did not name a thing: the devices a call can name instead.
	/// </summary>
	private ImmutableArray<string> Addresses()
		=> Network.Devices.Select(device => AddressOf(device.Key)).Take(MaxHints).ToImmutableArray();
}
