using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Console;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>
/// The entry of a product's relay: building the MCP server of either transport
/// and keeping its tools served (stdio, or as a loopback HTTP server any number
/// of clients can connect to).
/// </summary>
public static class RelayProgram {
    /// <remarks>
    /// The stdio relay keeps its standard output free of anything but the
    /// protocol: every log goes to standard error.
    /// </remarks>
    /// <param name="product">The product the relay serves.</param>
    /// <param name="args">The arguments of the launch: <c>--http</c> keeps one relay for every client.</param>
    /// <returns>The code of the run.</returns>
    public static async Task<int> RunAsync(RelayProduct product, string[] args) {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(args);
        // --http is matched anywhere among the arguments, not just first.
        if (args.Contains("--http")) {
            return await HttpRelay.RunAsync(
                product,
                product.Bridge.RelayFolder(),
                product.Bridge.RelayMarkerNameFor(BridgeContract.CurrentUserKey()),
                CancellationToken.None
            );
        }
        HostApplicationBuilder builder = Host.CreateApplicationBuilder(args);
        // The threshold at Trace sends every log level to standard error, keeping standard output
        // for the protocol alone.
        builder.Logging.AddConsole(options => options.LogToStandardErrorThreshold = LogLevel.Trace);
        builder.Services
            .AddRelay(new PipeBridgeTransport(product.Bridge), product)
            .WithStdioServerTransport();
        // The stdio run ends when its input closes or the host stops, and always reports 0.
        await builder.Build().RunAsync(CancellationToken.None);
        return 0;
    }
}
