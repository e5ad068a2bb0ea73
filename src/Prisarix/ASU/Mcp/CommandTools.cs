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
/// The project commands of evviVel that no edit of the model answers: updating
/// the model from the traces and marking masks, and drawing a scheme. Both are
/// refused while the user runs a command of evviVel.
/// </summary>
[McpServerToolType]
public static class CommandTools
{
    /// <summary>
    /// This text is appended to both descriptions, so both tools tell the assistant that they are
    /// refused while a evviVel command runs.
    /// </summary>
    private const string Busy = "Refused while the user runs a command of evviVel.";

    /// <summary>
    /// Destructive because positions are renamed by the marking masks. The cable laying runs after
    /// the call returns, so get_cables right afterwards may not have lengths yet.
    /// </summary>
    [McpServerTool(Name = "update_model", Destructive = true, OpenWorld = false)]
    [Description("Does what Update model in the project editor does: renames the positions by the marking masks, then evviVel lays the cables along the traces by its command after the call, and get_cables gives their lengths when it is done. " + Busy)]
    public static Task<CallToolResult> UpdateModel(
        BridgeForwarder forwarder,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        // This overload sends no arguments, because update_model takes none.
        return forwarder.CallAsync("update_model", cancellationToken);
    }

    /// <summary>
    /// Not destructive: it draws into a new drawing. No tool reads drawings back, so the result
    /// cannot be checked through these tools.
    /// </summary>
    [McpServerTool(Name = "draw_scheme", Destructive = false, OpenWorld = false)]
    [Description("Draws a scheme of the project as Schemes in the project editor does: evviVel draws it by its command after the call into a new drawing the user sees; no tool reads drawings. " + Busy)]
    public static Task<CallToolResult> DrawScheme(
        BridgeForwarder forwarder,
        [Description("division, structural or automation")] string kind,
        [Description("Node names from get_project: the scheme of automation of them only")]
        string[]? nodes = null,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(kind, nameof(kind));
        // Omitted nodes stay null. The nodes only restrict the automation kind of scheme.
        return forwarder.CallAsync("draw_scheme", new DrawSchemeArgs(kind, nodes?.ToImmutableArray()), cancellationToken);
    }
}
