/*
 * Registers a relay's server in dependency injection: the transport, system clock, product and
 * forwarder as singletons, a hosted watcher of the access file, and the product's tools and
 * prompts. One RelayToolCollection is shared by two parts: the post-configure step fills it, and
 * the watcher raises its change notice. The list of tools is filtered by the current access.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>Composes the Model Context Protocol server of a relay from the product's own tools.</summary>
public static class RelayServices
{
        public static IMcpServerBuilder AddRelay(this IServiceCollection services, IBridgeTransport transport, RelayProduct product)
        {
                Guard.ThrowIf.Argument.IsNull(services);
                Guard.ThrowIf.Argument.IsNull(transport);
                Guard.ThrowIf.Argument.IsNull(product);
                var tools = new RelayToolCollection();
                services.AddSingleton(transport);
                services.AddSingleton(TimeProvider.System);
                services.AddSingleton(product);
                services.AddSingleton<BridgeForwarder>();
                // The watcher gets the same collection instance that becomes the server's tools,
                // so its notice reaches the client.
                services.AddHostedService(provider => new AccessFileWatcher(product.AccessFile, tools.NotifyListChanged, provider.GetRequiredService<ILogger<AccessFileWatcher>>()));
                services.PostConfigure<McpServerOptions>(options =>
                {
                        // PostConfigure runs after the ordinary options setup, so the tools found
                        // there are narrowed and moved into the shared collection.
                        foreach (var tool in options.ToolCollection ?? [])
                        {
                                tool.ProtocolTool.InputSchema = LeanSchema.Of(SingleTypeSchema.Of(tool.ProtocolTool.InputSchema));
                                tools.TryAdd(tool);
                        }
                        options.ToolCollection = tools;
                });
                return services.AddMcpServer(options => options.ServerInstructions = product.Instructions)
                        .WithToolsFromAssembly(product.Tools)
                        .WithPromptsFromAssembly(product.Tools)
                        .WithRequestFilters(filters => filters.AddListToolsFilter(next => async (context, cancellationToken) => Allowed(await next(context, cancellationToken), product)));
        }

        // Without an access file the access is Cautious; a tool denied in the current access is not listed.
        private static ListToolsResult Allowed(ListToolsResult listed, RelayProduct product)
        {
                var access = AiAccessFile.Read(product.AccessFile) ?? AiAccess.Cautious;
                // A tool stays listed unless its kind gives Deny under the access read; with no
                // file, a Deny in Cautious hides it.
                listed.Tools = [.. listed.Tools.Where(tool => product.Kinds.Of(tool.Name).ModeIn(access) != AccessMode.Deny)];
                return listed;
        }
}
