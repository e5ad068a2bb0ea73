using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ModelContextProtocol.Protocol;
using Prisarix.CAE.AiBridge.Contract;
using ModelContextProtocol.Server;
using Prisarix.Common.Guard;
using System.Linq;
using System;

namespace Prisarix.CAE.Mcp.Relay;
public static class RelayServices {
    /// <summary>
    /// Wires every contributed tool to the given transport with the product's shared registration.
    /// </summary>
    public static IMcpServerBuilder AddRelay(
        this IServiceCollection services,
        IBridgeTransport transport,
        RelayProduct product) {
        // The transport, product and access file are captured for the server's lifetime, so a null
        // here would only fail on the first request.
        ThrowIf.Argument.IsNull(services, nameof(services));
        ThrowIf.Argument.IsNull(transport, nameof(transport));
        ThrowIf.Argument.IsNull(product, nameof(product));

        // One instance shared by the watcher and the post-configure step, so a change in the
        // access file raises the signal on the very collection the server lists from.
        var tools = new RelayToolCollection();
        services
            .AddSingleton(transport)
            .AddSingleton(TimeProvider.System)
            .AddSingleton(product)
            .AddSingleton<BridgeForwarder>()
            .AddHostedService(provider => new AccessFileWatcher(
                product.AccessFile,
                tools.NotifyListChanged,
                provider.GetRequiredService<ILogger<AccessFileWatcher>>()))
            .PostConfigure<McpServerOptions>(options => {
                // Each schema is narrowed to single types and made lean before the tool moves
                // into the collection that can signal list changes
                foreach (McpServerTool contributed in options.ToolCollection ?? Enumerable.Empty<McpServerTool>()) {
                    // Narrowing runs before leaning, so the lean step only ever sees single-type
                    // schemas.
                    contributed.ProtocolTool.InputSchema =
                        LeanSchema.Of(SingleTypeSchema.Of(contributed.ProtocolTool.InputSchema));
                    tools.TryAdd(contributed);
                }
                // Replacing the collection after the loop keeps every contributed tool; tools
                // added by the SDK later would bypass the narrowing.
                options.ToolCollection = tools;
            });

        return services
            .AddMcpServer(options => options.ServerInstructions = product.Instructions)
            .WithToolsFromAssembly(product.Tools)
            .WithPromptsFromAssembly(product.Tools)
            .AddListToolsFilter((next) => async (context, cancellationToken) =>
                Allowed(await next(context, cancellationToken), product));
    }

    static ListToolsResult Allowed(ListToolsResult listed, RelayProduct product) {
        // Read yields null for a broken file, and then every kind falls back to asking, so a
        // damaged file never widens access.
        AiAccess access = AiAccessFile.Read(product.AccessFile) ?? AiAccess.Cautious;
        // Denied tools are dropped from the listing on every request, so an edit to the access
        // file takes effect at the next list without a restart.
        listed.Tools = listed.Tools.Where(Visible).ToList();
        return listed;

        bool Visible(Tool tool) => product.Kinds.Of(tool.Name).ModeIn(access) != AccessMode.Deny;
    }
}

internal sealed class RelayToolCollection : McpServerPrimitiveCollection<McpServerTool> {
    /// <summary>
    /// The change signal is raised from inside the package, but it must reach the protocol
    /// handler that relays it. Copying the tools into another collection would fire nothing.
    /// </summary>
    public void NotifyListChanged() => RaiseChanged();
}
