/*
 * Exposes seven MCP tools that add, place, move, re-port and rebind cabinets and their devices.
 * Each method runs the guard on the forwarder and on its required string arguments, packs its
 * arguments into a matching args record, and hands the tool's name and that record to
 * BridgeForwarder.CallAsync with the caller's token, returning that task as the tool result. No
 * method keeps state or awaits anything itself, so the tools may be called in any order. Optional
 * parameters default to null and go into the records unchanged, and the either-or rules in the
 * descriptions are not checked in these methods.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.Mcp.Relay;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

namespace Prisarix.ASU.Mcp;

/// <summary>
/// The tools that place cabinets next to the project's automation, its black
/// box and the modules that stand by themselves, as the editor's commands do.
/// </summary>
[McpServerToolType]
public static class CabinetTools
{
    /// <summary>
    /// The annotation flags reach MCP clients as hints. Destructive = false marks adding a cabinet
    /// as removing nothing, and OpenWorld = false marks the tool as working on a closed set of
    /// entities rather than on outside systems.
    /// </summary>
    [McpServerTool(Name = "add_cabinet", Destructive = false, OpenWorld = false)]
    [Description("Adds a cabinet to an element; signals of any element may go to its controllers.")]
    public static Task<CallToolResult> AddCabinet(
        BridgeForwarder forwarder,
        [Description("Element number from get_project")] string element,
        [Description("Position unique among cabinets; omit for the next")]
        string? position = null,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(element, nameof(element));
        // position may be null and reaches AddCabinetArgs as null, which the description gives as
        // taking the next position; nothing in this method works out that position.
        return forwarder.CallAsync("add_cabinet", new AddCabinetArgs(element, position), cancellationToken);
    }

    /// <summary>
    /// Destructive is not set here, unlike add_cabinet and replace_device, so this hint is left at
    /// its default.
    /// </summary>
    [McpServerTool(Name = "place_complex", OpenWorld = false)]
    [Description("Puts the controllers a complex brings into a cabinet, or back into the black box. Only for a node whose complex has its own controllers: other signals go to cabinet controllers by connect, and move_cabinet_device moves a cabinet's controller.")]
    public static Task<CallToolResult> PlaceComplex(
        BridgeForwarder forwarder,
        [Description("Node name from get_project")] string node,
        [Description("Cabinet position from get_project; omit for the black box")]
        string? cabinet = null,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        // A null cabinet goes into PlaceComplexArgs unchanged; the description gives that case as
        // putting the controllers back into the black box.
        return forwarder.CallAsync("place_complex", new PlaceComplexArgs(node, cabinet), cancellationToken);
    }

    [McpServerTool(Name = "add_cabinet_device", Destructive = false, OpenWorld = false)]
    [Description("Puts a controller, a power supply or an input-output module standing by itself into a cabinet, or hangs a module on a cabinet's controller, on the first port that takes it. Give exactly one of cabinet and host.")]
    public static Task<CallToolResult> AddCabinetDevice(
        BridgeForwarder forwarder,
        [Description("find_catalog ref of a controller, a module or a power supply")]
        string device,
        [Description("Cabinet position from get_project, for a controller, a power supply or a module standing by itself")]
        string? cabinet = null,
        [Description("Controller address <cabinet>/<device> from get_project, for a module")]
        string? host = null,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(device, nameof(device));
        // cabinet and host may both be null or both be given: the rule of exactly one is not
        // checked here, and both go into AddCabinetDeviceArgs as passed.
        return forwarder.CallAsync("add_cabinet_device", new AddCabinetDeviceArgs(device, cabinet, host), cancellationToken);
    }

    [McpServerTool(Name = "move_cabinet_device", OpenWorld = false)]
    [Description("Moves a controller, or a module standing by itself, with the modules hung on it into another cabinet; signals stay on their ports. Returns the new addresses. For the controllers a complex brings, use place_complex.")]
    public static Task<CallToolResult> MoveCabinetDevice(
        BridgeForwarder forwarder,
        [Description("Device address <cabinet>/<device> from get_project")] string device,
        [Description("Cabinet position from get_project to move it to")] string cabinet,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(device, nameof(device));
        Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
        // All three arguments are guarded because neither device nor cabinet has a default; the
        // new addresses the description promises come back only through the forwarded result.
        return forwarder.CallAsync("move_cabinet_device", new MoveCabinetDeviceArgs(device, cabinet), cancellationToken);
    }

    [McpServerTool(Name = "move_cabinet", OpenWorld = false)]
    [Description("Moves a cabinet with all it holds to another element; signals of any element may go to its controllers.")]
    public static Task<CallToolResult> MoveCabinet(
        BridgeForwarder forwarder,
        [Description("Cabinet position from get_project")] string cabinet,
        [Description("Element number from get_project to move it to")] string element,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
        Guard.ThrowIf.Argument.IsNull(element, nameof(element));
        // The parameter order is cabinet then element, and MoveCabinetArgs takes them in that same
        // order; swapping them would send an element number as the cabinet.
        return forwarder.CallAsync("move_cabinet", new MoveCabinetArgs(cabinet, element), cancellationToken);
    }

    [McpServerTool(Name = "set_module_port", OpenWorld = false)]
    [Description("Hangs a module on another port of its controller that takes it and has room.")]
    public static Task<CallToolResult> SetModulePort(
        BridgeForwarder forwarder,
        [Description("Module address <cabinet>/<device> from get_project")] string device,
        [Description("Port number of its controller from describe")] int port,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(device, nameof(device));
        // port is an int, so it needs no null guard, and any value, 0 or negative included,
        // reaches SetModulePortArgs; whether the port takes the module and has room is not checked
        // here.
        return forwarder.CallAsync("set_module_port", new SetModulePortArgs(device, port), cancellationToken);
    }

    /// <summary>
    /// This is the only tool in this class marked Destructive = true, since rebinding may send
    /// signals back to the black box, as its description says.
    /// </summary>
    [McpServerTool(Name = "replace_device", Destructive = true, OpenWorld = false)]
    [Description("Binds a cabinet's controller or module, or a device standing by itself, to another record of its kind; signals the new record's connections do not take go back to the black box. Give exactly one of device and node.")]
    public static Task<CallToolResult> ReplaceDevice(
        BridgeForwarder forwarder,
        [Description("find_catalog ref of the record to take")] string record,
        [Description("Device address <cabinet>/<device> from get_project")]
        string? device = null,
        [Description("Name of a device standing by itself from get_project, such as TE1")]
        string? node = null,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));
        // record is required; device and node are optional, and the rule of giving exactly one of
        // them is not checked before the call.
        return forwarder.CallAsync("replace_device", new ReplaceDeviceArgs(record, device, node), cancellationToken);
    }
}
