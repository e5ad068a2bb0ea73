/*
 * Exposes six tools that shape the systems tree: adding, copying and moving elements, adding
 * instances of complexes, and adding and editing field devices that stand alone. Every method
 * checks the forwarder and its required strings for null, maps its parameters into an args record
 * and forwards it with the tool name to BridgeForwarder.CallAsync. It returns that task unawaited.
 * Array parameters become immutable arrays before forwarding. Ranges such as 1 to 100 and rules
 * such as "exactly one of element and nodes" appear only in the descriptions; the methods pass
 * numbers and nulls through unchanged.
 */
using System.Collections.Immutable;
using Prisarix.ASU.Bridge.Contract.Tools;
using Guard;
using Prisarix.CAE.Mcp.Relay;
using ModelContextProtocol.Server;
using ModelContextProtocol.Protocol;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.ASU.Mcp;

//! Инструменты дерева систем: элементы, комплексы и устройства. Tools over the systems tree: elements, complexes and devices
[McpServerToolType]
public static class SystemTools
{
	/// <summary>
	/// Used only in the description of add_element's kind parameter. The three words are the kinds
	/// the client is told to pass.
	/// </summary>
	private const string ElementKindList = "system, territorial or functional";

	[McpServerTool(Name = "add_element", Destructive = false, OpenWorld = false), Description("Adds an element to the project tree by GOST 34.201: a system on top, territorial blocks under a system or a block, functional subsystems under any. Returns its full number, the codes joined by dots.")]
	public static Task<CallToolResult> AddElement(BridgeForwarder forwarder, [Description(ElementKindList)] string kind, [Description("Title, such as the name of a building or a subsystem")] string title, [Description(ArgumentDescriptions.ElementNumber + " to add under; omit for a system")] string parent = null, [Description("Code unique among siblings; omit for the next")] string code = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		ThrowIf.Argument.IsNull(kind, nameof(kind));
		ThrowIf.Argument.IsNull(title, nameof(title));

		// The args are built as (parent, kind, title, code), which is not the parameter order:
		// parent comes first though it is the third parameter. Reordering here without care would
		// put the title into kind with no compile error.
		return forwarder.CallAsync<AddElementArgs>("add_element", new(parent, kind, title, code), cancellationToken);
	}

	[McpServerTool(Name = "copy_element", Destructive = false, OpenWorld = false), Description("Copies an element with all of its branch, the nodes and cabinets included, numbered anew, as Copy to of the systems tree does: for a part that repeats, such as a second heat point alike. Returns the full numbers of the copies.")]
	public static Task<CallToolResult> CopyElement(BridgeForwarder forwarder, [Description(ArgumentDescriptions.ElementNumber)] string element, [Description(ArgumentDescriptions.ElementNumber + " to put the copies into; omit for beside the element")] string into = null, [Description("How many copies, 1 to 100")] int count = 1, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		ThrowIf.Argument.IsNull(element, nameof(element));

		// count defaults to 1 and is forwarded unchecked. Leaving into null places the copies
		// beside the source element.
		return forwarder.CallAsync<CopyElementArgs>("copy_element", new(element, into, count), cancellationToken);
	}

	[McpServerTool(Name = "move_element", OpenWorld = false), Description("Moves an element with its branch, or nodes, into another element, as Move to of the systems tree does; signals keep their ports. An element keeps its code unless one in the new place has it: the answer gives its number after the move. Give exactly one of element and nodes.")]
	public static Task<CallToolResult> MoveElement(BridgeForwarder forwarder, [Description(ArgumentDescriptions.ElementNumber + " to move into")] string into, [Description(ArgumentDescriptions.ElementNumber + " to move with its branch")] string element = null, [Description("Node names from get_project to move")] string[] nodes = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		// into is the only required target. element and nodes both default to null, and nothing
		// here checks that exactly one of them is set.
		ThrowIf.Argument.IsNull(into, nameof(into));

		// nodes?.ToImmutableArray() keeps an omitted list as null rather than an empty array, so
		// the args still show whether nodes was given. A given array such as [TE1, TE2] is copied
		// into an immutable array of two.
		return forwarder.CallAsync<MoveElementArgs>("move_element", new(into, element, nodes?.ToImmutableArray()), cancellationToken);
	}

	[McpServerTool(Name = "add_complexes", Destructive = false, OpenWorld = false), Description("Adds instances of an automation complex to an element, named from its prefix or by names.")]
	public static Task<CallToolResult> AddComplexes(BridgeForwarder forwarder, [Description(ArgumentDescriptions.ElementNumber)] string element, [Description("Complex ref from find_catalog, such as BOLID.db/AsuNodeTemplate/3")] string complex, [Description("How many, 1 to 100")] int count = 1, [Description("Names of the new instances in order, such as the tags of the assignment, none of the node names from get_project; they tell how many")] string[] names = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		ThrowIf.Argument.IsNull(element, nameof(element));
		ThrowIf.Argument.IsNull(complex, nameof(complex));

		// Both count and names are forwarded. The description says names tell how many, so with
		// three names and count left at 1, the bridge receives both values and no count is
		// reconciled here.
		return forwarder.CallAsync<AddComplexesArgs>("add_complexes", new(element, complex, count, names?.ToImmutableArray()), cancellationToken);
	}

	[McpServerTool(Name = "add_device", Destructive = false, OpenWorld = false), Description("Adds field devices to an element by themselves, without a complex: sensors, actuators or switching devices, as many alike as count says, named by GOST 21.208. Prefer a complex when a group of devices repeats.")]
	public static Task<CallToolResult> AddDevice(BridgeForwarder forwarder, [Description(ArgumentDescriptions.ElementNumber)] string element, [Description("find_catalog ref of a sensor, an actuator or a switching device")] string device, [Description("Process parameter or function of its signals, such as Supply air temperature")] string signalName = null, [Description("Lower limit of the range of its signals, such as -40")] string lower = null, [Description("Upper limit of the range of its signals, such as 80")] string upper = null, [Description("Unit of the range of its signals, such as °C")] string measureUnit = null, [Description("How it is wired, such as 3-wire")] string connectionScheme = null, [Description("Where installed: " + ArgumentDescriptions.InstallationList)] string installation = null, [Description("How many alike, 1 to 100")] int count = 1, [Description(ArgumentDescriptions.CabinetPosition + " to put the devices into, installed in it")] string cabinet = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		ThrowIf.Argument.IsNull(element, nameof(element));
		ThrowIf.Argument.IsNull(device, nameof(device));

		// The signal texts go as strings without parsing: a range of -40 to 80 °C arrives as the
		// texts "-40", "80" and "°C". When cabinet is given, the description says all count
		// devices are put into it.
		return forwarder.CallAsync<AddDeviceArgs>("add_device", new(element, device, signalName, lower, upper, measureUnit, connectionScheme, installation, count, cabinet), cancellationToken);
	}

	[McpServerTool(Name = "edit_device", OpenWorld = false), Description("Changes what add_device wrote of a device standing by itself; only what is given changes. The devices of a complex and their signal names are the complex's.")]
	public static Task<CallToolResult> EditDevice(BridgeForwarder forwarder, [Description(ArgumentDescriptions.StandAloneDevice)] string node, [Description("Process parameter or function of its signals")] string signalName = null, [Description("Lower limit of the range of its signals")] string lower = null, [Description("Upper limit of the range of its signals")] string upper = null, [Description("Unit of the range of its signals")] string measureUnit = null, [Description("How it is wired")] string connectionScheme = null, [Description("Connection number from describe or its label, to change only its signal")] string connection = null, [Description("Where installed: " + ArgumentDescriptions.InstallationList)] string installation = null, [Description(ArgumentDescriptions.CabinetPosition + " to put the device into, installed in it")] string cabinet = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		// Only node is required. Every other parameter defaults to null and is forwarded as null,
		// which the description says leaves that field as it is.
		ThrowIf.Argument.IsNull(node, nameof(node));

		// connection, given as a number from describe or as a label, limits the change to the
		// signal of that one connection.
		return forwarder.CallAsync<EditDeviceArgs>("edit_device", new(node, signalName, lower, upper, measureUnit, connectionScheme, connection, installation, cabinet), cancellationToken);
	}
}
