using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using ModelContextProtocol.Server;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Mcp;

public static class RelayServices
{
    /// <summary>
    /// The formulation and the forwarding without the transport, so the stdio
    /// program and the HTTP relay offer the same tools and fail the same way,
    /// with a seam a test can put a fake under.
    /// </summary>
    public static IMcpServerBuilder AddRelay(this IServiceCollection services, IBridgeTransport transport)
    {
        ThrowIf.Argument.IsNull(services, nameof(services));
        ThrowIf.Argument.IsNull(transport, nameof(transport));

        // The given transport is registered as the singleton, so a test can pass a fake here and
        // the forwarder receives it.
        services.AddSingleton(transport);
        services.AddSingleton(TimeProvider.System);
        services.AddSingleton<BridgeForwarder>();

        // Runs after the tools are registered, so every tool's input schema is rewritten before it
        // is listed to clients.
        services.PostConfigure<McpServerOptions>(options =>
        {
            foreach (var tool in options.ToolCollection ?? Enumerable.Empty<McpServerTool>())
            {
                tool.ProtocolTool.InputSchema = SingleTypeSchema.Of(tool.ProtocolTool.InputSchema);
            }
        });

        return services.AddMcpServer()
            .WithToolsFromAssembly(typeof(ProjectTools).Assembly)
            .WithPromptsFromAssembly(typeof(RelayServices).Assembly);
    }
}
