/*
 * Exposes the signal-to-port and device-linking operations as MCP tools, each a thin relay. A
 * method checks its required arguments for null, packs the rest into an arguments object of the
 * bridge contract, and hands it with the tool name to the injected BridgeForwarder, returning that
 * task unchanged. No method keeps state or touches the project itself, so what a call does is
 * decided wherever the forwarder sends it. get_waiting, get_signals and get_links are marked
 * ReadOnly, while disconnect and unlink_devices are marked Destructive.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.Mcp.Relay;

namespace Prisarix.ASU.Mcp;

/// <summary>
/// The attribute lets the MCP server find the static tool methods below. The Description texts on
/// methods and parameters are what a client reads when it picks a tool and fills in its arguments,
/// so they carry the usage rules that the code itself does not check.
/// </summary>
[McpServerToolType]
public static class ConnectionTools
{
	/// <summary>
	/// This is a const because attribute arguments must be compile-time constants. It describes the
	/// device parameter of both link_devices and unlink_devices, so one edit changes both.
	/// </summary>
	private const string LinkingAddress = "Device address from get_links: <cabinet>/<device>, or <node>.<position> "
		+ "for one a complex brings";

	[McpServerTool(Name = "get_waiting", ReadOnly = true, OpenWorld = false)]
	[Description("Lists the signals waiting for a controller with the port kind each needs, and counts the needed "
		+ "ports by kind: pick controllers and modules by it, then connect.")]
	public static Task<CallToolResult> GetWaiting(BridgeForwarder forwarder,
		[Description("Element number from an earlier get_project, never a node or cabinet: its branch only; omit for all")]
		string? element = null,
		CancellationToken cancellationToken = default)
	{
		// Only forwarder is checked; element is optional and reaches GetWaitingArgs as null when
		// omitted, which the description gives as asking for every branch.
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// The tool name here repeats the Name of the attribute, so renaming the tool means
		// changing both strings.
		return forwarder.CallAsync("get_waiting", new GetWaitingArgs(element), cancellationToken);
	}

	[McpServerTool(Name = "get_signals", ReadOnly = true, OpenWorld = false)]
	[Description("Lists the signals of nodes as the designer's signal list shows them: tag, naming, range, the "
		+ "device and port each stands on with its marking, none while it waits for a controller, and the "
		+ "actions on it. Give element or nodes, cabinet, or both.")]
	public static Task<CallToolResult> GetSignals(BridgeForwarder forwarder,
		[Description("Element number from an earlier get_project, never a node or cabinet: its branch only; omit for all")]
		string? element = null,
		[Description("Node names from get_project")]
		string[]? nodes = null,
		[Description("Cabinet position from get_project: the signals standing in it")]
		string? cabinet = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// nodes?.ToImmutableArray() keeps an omitted list as null rather than turning it into an
		// empty array, so GetSignalsArgs can tell "no nodes given" from an empty list.
		return forwarder.CallAsync("get_signals",
			new GetSignalsArgs(element, nodes?.ToImmutableArray(), cabinet), cancellationToken);
	}

	[McpServerTool(Name = "connect", OpenWorld = false)]
	[Description("Puts the waiting signals of nodes onto the ports of a cabinet's controller, then of its modules, "
		+ "or of a module alone; a signal a complex gives its own controller stays there. Give exactly one of "
		+ "nodes and element. With move, signals standing on other devices go too; without it, notes tell where "
		+ "they stand. Answers the port each signal went to.")]
	public static Task<CallToolResult> Connect(
		BridgeForwarder forwarder,
		[Description("Device address <cabinet>/<device> from get_project")]
		string device,
		[Description("Node names from get_project")]
		string[]? nodes = null,
		[Description("Element number from get_project: the nodes of its branch")]
		string? element = null,
		[Description("Port number from describe to start from; omit to let the device place them")]
		int? port = null,
		[Description("Only tell what would be placed")]
		bool preview = false,
		[Description("Also take signals standing on other devices")]
		bool move = false,
		[Description("Ref from find_catalog of kind cable: the cable lines the call starts take it; omit to choose it later with set_cable")]
		string? cable = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		// device is the only required string here. The rest may be null, and no rule from the
		// description, such as giving exactly one of nodes and element, is checked before
		// forwarding.
		Guard.ThrowIf.Argument.IsNull(device, nameof(device));

		// port stays null when omitted, which the description gives as letting the device place
		// the signals. preview and move are false unless passed, so a bare call asks for the real
		// placement and leaves signals on other devices where they stand.
		return forwarder.CallAsync("connect",
			new ConnectArgs(device, nodes?.ToImmutableArray(), element, port, preview, move, cable),
			cancellationToken);
	}

	[McpServerTool(Name = "disconnect", Destructive = true, OpenWorld = false)]
	[Description("Sends signals standing on cabinet devices back to the black box; a signal a complex gives its own controller stays there. Give nodes or element for their signals, device for those on it, or both for theirs on it.")]
	public static Task<CallToolResult> Disconnect(
		BridgeForwarder forwarder,
		[Description("Device address <cabinet>/<device> from get_project")]
		string? device = null,
		[Description("Node names from get_project")]
		string[]? nodes = null,
		[Description("Element number from get_project: the nodes of its branch")]
		string? element = null,
		[Description("Only tell how many would go")]
		bool preview = false,
		CancellationToken cancellationToken = default)
	{
		// Unlike in connect, device is optional here: device, nodes and element may all be null,
		// and any combination goes to DisconnectArgs unchecked.
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		return forwarder.CallAsync("disconnect",
			new DisconnectArgs(device, nodes?.ToImmutableArray(), element, preview), cancellationToken);
	}

	[McpServerTool(Name = "get_links", ReadOnly = true, OpenWorld = false)]
	[Description("Lists the devices that link by interfaces and ports: controllers and input-output modules "
		+ "standing by themselves in cabinets, and the controllers complexes bring, or their modules when they "
		+ "bring none. Each slot, an interface taking any number of links or a port taking one, lists what is "
		+ "linked to it.")]
	public static Task<CallToolResult> GetLinks(BridgeForwarder forwarder, CancellationToken cancellationToken)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// get_links takes no filters, so the overload without an arguments object is used; its
		// token has no default value, unlike the other tools in this class.
		return forwarder.CallAsync("get_links", cancellationToken);
	}

	[McpServerTool(Name = "link_devices", Destructive = false, OpenWorld = false)]
	[Description("Links two devices by an interface or a port of each: a controller with a controller or an "
		+ "input-output module, never two modules. A slot not given is picked, free ones first. Changes no "
		+ "signal and no module.")]
	public static Task<CallToolResult> LinkDevices(BridgeForwarder forwarder,
		[Description(LinkingAddress)]
		string device,
		[Description("Address of the other device from get_links")]
		string to,
		[Description("Interface or port of device from get_links; omit to pick")]
		string? slot = null,
		[Description("Interface or port of to from get_links; omit to pick")]
		string? toSlot = null,
		[Description("Ref from find_catalog of kind cable: the cable line the link runs in takes it when the link starts it; the line is that of the controller's interface or port, shared by every link on it; omit to choose it later with set_cable")]
		string? cable = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		Guard.ThrowIf.Argument.IsNull(device, nameof(device));
		Guard.ThrowIf.Argument.IsNull(to, nameof(to));

		// slot, toSlot and cable stay null when omitted, which the descriptions give as picking a
		// slot, free ones first, and choosing the cable later with set_cable.
		return forwarder.CallAsync("link_devices",
			new LinkDevicesArgs(device, to, slot, toSlot, cable), cancellationToken);
	}

	[McpServerTool(Name = "unlink_devices", Destructive = true, OpenWorld = false)]
	[Description("Removes links of a device: all, those with another device, or those on one of its slots.")]
	public static Task<CallToolResult> UnlinkDevices(BridgeForwarder forwarder,
		[Description(LinkingAddress)]
		string device,
		[Description("Address of the other device from get_links, to remove only the links with it")]
		string? to = null,
		[Description("Interface or port of device from get_links, to remove only the links on it")]
		string? slot = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		Guard.ThrowIf.Argument.IsNull(device, nameof(device));

		// to and slot only narrow the removal; when both are null, the description gives the call
		// as removing every link of the device.
		return forwarder.CallAsync("unlink_devices", new UnlinkDevicesArgs(device, to, slot), cancellationToken);
	}
}
