using System.Text.Json;
using Prisarix.CAE.AiBridge.Contract;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ModelContextProtocol.Server;
using ModelContextProtocol.Protocol;

namespace Prisarix.ASU.Mcp.Relay;

/// <summary>Registers the server: the tools of the format are the methods of the relay, every call goes to the copy of evviVel the transport knows.</summary>
public static class RelayServices
{
    /// <summary>Adds the MCP server of one format: the tools, the prompts, and the forwarder that carries the calls.</summary>
    /// <param name="services">The host services.</param>
    /// <param name="transport">The way to the copies of evviVel.</param>
    /// <param name="product">The product of the relay.</param>
    /// <returns>The MCP server builder for the transport of the relay.</returns>
    /// <remarks>The tools and the prompts are read from the assembly of the product, and the schemas of the tools are cut for the AI.
    /// The answer of "list_tools" leaves out the tools the rights of the AI deny; the rights are read on every listing.
    /// The rights file is watched, so the clients are told when the list of the tools changes.</remarks>
    public static IMcpServerBuilder AddRelay(this IServiceCollection services, IBridgeTransport transport, RelayProduct product)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(services, nameof(services));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(transport, nameof(transport));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        // One collection is shared by the watcher and the server options, so a change notice
        // reaches the very list the server serves.
        var tools = new RelayToolCollection();
        services.AddSingleton(transport);
        services.AddSingleton(TimeProvider.System);
        services.AddSingleton(product);
        services.AddSingleton<BridgeForwarder>();
        // The watcher is created through the factory, since it needs the file, the collection and
        // a logger that no service registration gives.
        services.AddHostedService(provider => new AccessFileWatcher(product.AccessFile, tools.NotifyListChanged, provider.GetRequiredService<ILogger<AccessFileWatcher>>()));
        services.PostConfigure<McpServerOptions>(options =>
        {
            // The schema is all the AI sees of the arguments, so it is cut for it.
            foreach (var added in options.ToolCollection ?? Enumerable.Empty<McpServerTool>())
            {
                // The schema is reduced to single types first, then its empty defaults are cut.
                added.ProtocolTool.InputSchema = LeanSchema.Of(SingleTypeSchema.Of(added.ProtocolTool.InputSchema));
                tools.TryAdd(added);
            }
            // The SDK collection is replaced by the relay one, which can raise the list-changed
            // notice.
            options.ToolCollection = tools;
        });
        return services
            .AddMcpServer(options => options.ServerInstructions = product.Instructions)
            .WithToolsFromAssembly(product.Tools)
            .WithPromptsFromAssembly(product.Tools)
            .WithRequestFilters(filters => filters.AddListToolsFilter((next) => async (context, cancellationToken) => Allowed(await next(context, cancellationToken), product)));
    }

    /// <summary>Leaves out the tools the rights of the AI deny; without a rights file the cautious rights count.</summary>
    /// <remarks>A tool out of the list is one the AI does not try.</remarks>
    private static ListToolsResult Allowed(ListToolsResult listed, RelayProduct product)
    {
        // Read on every listing, so a change to the file counts at the next listing even without
        // the watcher; no file means cautious rights.
        var access = AiAccessFile.Read(product.AccessFile) ?? AiAccess.Cautious;
        // Only denied tools are hidden; tools of other modes stay listed.
        listed.Tools = listed.Tools.Where(tool => product.KindOf(tool.Name).ModeIn(access) != AccessMode.Deny).ToList();
        return listed;
    }
}

/// <summary>The tool collection of a relay: it can tell the clients that the list of the tools changed.</summary>
internal sealed class RelayToolCollection : McpServerPrimitiveCollection<McpServerTool>
{
    /// <summary>Tells the clients the list of the tools changed.</summary>
    public void NotifyListChanged() => RaiseChanged();
}
