/*
 * Exposes two MCP tools over the project's cable lines. get_cables reads them, optionally narrowed
 * to one element's branch or to lines without a cable, and set_cable chooses a cable either for
 * given lines or for an element's lines that have none. Each method guards its required arguments
 * and passes the tool name and an args record to BridgeForwarder.CallAsync.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.Mcp.Relay;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

namespace Prisarix.ASU.Mcp;

/// <summary>
/// The tools that read the cables of the loaded project.
/// </summary>
[McpServerToolType]
public static class CableTools
{
    /// <summary>
    /// ReadOnly = true marks this tool to MCP clients as changing nothing, while set_cable carries
    /// Idempotent = true, which marks choosing the same cable twice as having no further effect.
    /// </summary>
    [McpServerTool(Name = "get_cables", ReadOnly = true, OpenWorld = false)]
    [Description("Lists the cable lines the connections and links make, with the cable chosen for each line and its runs between neighbouring points: number, ends, metres the documents take and state. The metres come from the last laying of the cables along the traces of the plans, which update_model starts as Update model on the ribbon tab ASU or in the project editor does; where the traces give no path, they are estimated from the places of the ends. Any change of the project drops them.")]
    public static Task<CallToolResult> GetCables(
        BridgeForwarder forwarder,
        [Description("Element number from an earlier get_project, never a node or cabinet: its branch only; omit for all")]
        string? element = null,
        [Description("Only the lines no cable is chosen for")] bool withoutCable = false,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        return forwarder.CallAsync("get_cables", new GetCablesArgs(element, withoutCable), cancellationToken);
    }

    [McpServerTool(Name = "set_cable", Idempotent = true, OpenWorld = false)]
    [Description("Chooses the cable of lines, as Pick cable from the database does in the editor: of the lines given by marking, or of every line under an element that has no cable yet. Give exactly one of lines and element.")]
    public static Task<CallToolResult> SetCable(
        BridgeForwarder forwarder,
        [Description("Ref from find_catalog of kind cable")] string cable,
        [Description("Line markings from get_cables")] string[]? lines = null,
        [Description("Element number from get_project: its lines without a cable")]
        string? element = null,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(cable, nameof(cable));
        // The ?. keeps an omitted lines array as null, so it stays distinct from an empty one:
        // leaving lines out gives null, while [] gives an empty ImmutableArray.
        return forwarder.CallAsync("set_cable", new SetCableArgs(cable, lines?.ToImmutableArray(), element), cancellationToken);
    }
}
