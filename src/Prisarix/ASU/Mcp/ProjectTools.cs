/*
 * Exposes four project tools over MCP: reading the tree, renaming, deleting and running checks.
 * Each method checks its forwarder for null, puts its parameters into an args record and passes it
 * with the tool name to BridgeForwarder.CallAsync. It returns that task as the tool's result
 * without awaiting or reading it. The attributes hold what the client sees: the tool name, the
 * description the model reads and the ReadOnly, Destructive and OpenWorld hints. The classes hold
 * no state. In this class, rules such as "give exactly one of" appear only in the descriptions,
 * and the methods do not check them.
 */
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

//! Инструменты проекта: чтение, переименование, удаление и проверки. Tools over the project: reading, renaming, deleting and checks
[McpServerToolType]
public static class ProjectTools
{
	/// <summary>
	/// element takes its description from ArgumentDescriptions.Branch. Its default of null makes it
	/// optional to the client, and null asks for the whole tree instead of one branch.
	/// </summary>
	[McpServerTool(Name = "get_project", ReadOnly = true, OpenWorld = false), Description("Reads the project open in evviVel: the tree of systems, territorial blocks and functional subsystems with full numbers, their nodes (complexes and devices), cabinets with controllers and modules, and the black box of signals waiting for a controller.")]
	public static Task<CallToolResult> GetProject(BridgeForwarder forwarder, [Description(ArgumentDescriptions.Branch)] string element = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// The string names the call on the bridge and is kept equal to the attribute's Name.
		return forwarder.CallAsync<GetProjectArgs>("get_project", new(element), cancellationToken);
	}

	[McpServerTool(Name = "rename", OpenWorld = false), Description("Renames one thing: the code or title of an element, the name of a node, the position of a cabinet or a cabinet device. Give exactly one of element, node, cabinet and device. A level or a room is renamed with edit_location.")]
	public static Task<CallToolResult> Rename(BridgeForwarder forwarder, [Description(ArgumentDescriptions.ElementNumber)] string element = null, [Description(ArgumentDescriptions.NodeName)] string node = null, [Description(ArgumentDescriptions.CabinetPosition)] string cabinet = null, [Description(ArgumentDescriptions.DeviceAddress)] string device = null, [Description("New code of the element")] string code = null, [Description("New title of the element")] string title = null, [Description("New name of the node or position of the cabinet or device")] string name = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// The RenameArgs constructor is positional: element, node, cabinet, device, code, title,
		// name follow the parameter order. If either side is reordered, the strings swap with no
		// compile error.
		return forwarder.CallAsync<RenameArgs>("rename", new(element, node, cabinet, device, code, title, name), cancellationToken);
	}

	[McpServerTool(Name = "delete", Destructive = true, OpenWorld = false), Description("Deletes one thing: an element with its branch, a node, a cabinet with its devices, a cabinet device with the modules hung on it, a level with its rooms, or a room. What stood on a deleted level waits for a place again; what stood in a deleted room stays on its level. Give exactly one of element, node, cabinet, device and level, and room with its level.")]
	public static Task<CallToolResult> Delete(BridgeForwarder forwarder, [Description(ArgumentDescriptions.ElementNumber)] string element = null, [Description(ArgumentDescriptions.NodeName)] string node = null, [Description(ArgumentDescriptions.CabinetPosition)] string cabinet = null, [Description(ArgumentDescriptions.DeviceAddress)] string device = null, [Description("Level name from get_location")] string level = null, [Description("Territorial block number from get_project, when a level of another building has the name")] string building = null, [Description("Room number or name from get_location, to delete the room alone")] string room = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// All seven targets go through as given, nulls included. To delete a room alone, the
		// client gives room together with level, and gives building only when another building has
		// a level of that name.
		return forwarder.CallAsync<DeleteArgs>("delete", new(element, node, cabinet, device, level, building, room), cancellationToken);
	}

	[McpServerTool(Name = "run_checks", ReadOnly = true, OpenWorld = false), Description("Runs the project checks: signals without a controller or a port, loop addresses, equipment missing from the database, repeated tags and more.")]
	public static Task<CallToolResult> RunChecks(BridgeForwarder forwarder, CancellationToken cancellationToken)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// run_checks takes no arguments, so the CallAsync overload without an args record is used.
		// Its cancellation token has no default, unlike the other tools in this class.
		return forwarder.CallAsync("run_checks", cancellationToken);
	}
}
