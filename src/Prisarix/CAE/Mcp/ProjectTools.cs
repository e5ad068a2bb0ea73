/*
 * Exposes get_project and run_checks, two tools without parameters. Each goes through the overload
 * of BridgeForwarder.CallAsync that sends an empty object as its arguments, and any failure comes
 * back as the text of the result rather than as a thrown error.
 */
using System.ComponentModel;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.CAE.Mcp.Relay;

namespace Prisarix.CAE.Mcp;

/// <summary>Чтение проекта evviVel.</summary>
[McpServerToolType]
public static class ProjectTools
{
    /// <summary>Чтение проекта.</summary>
    [McpServerTool(Name = "get_project", ReadOnly = true, OpenWorld = false),
     Description("Reads the project open in evviVel: its name, folder and product, its documents with "
        + "their types, and the databases the tools read, the project's own first.")]
    public static Task<CallToolResult> GetProject(
        BridgeForwarder forwarder,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder);

        // The relay's instructions tell an agent to call this first, before any of the catalog
        // tools.
        return forwarder.CallAsync("get_project", cancellationToken);
    }

    /// <summary>Запуск проверок.</summary>
    [McpServerTool(Name = "run_checks", ReadOnly = true, OpenWorld = false),
     Description("Runs the checks of the whole project, as the checks window of evviVel does: each "
        + "check that found errors, with their number and the first ten messages.")]
    public static Task<CallToolResult> RunChecks(
        BridgeForwarder forwarder,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder);

        // Nothing here trims the messages to the ten the description names. The answer is passed
        // on as evviVel writes it.
        return forwarder.CallAsync("run_checks", cancellationToken);
    }
}
