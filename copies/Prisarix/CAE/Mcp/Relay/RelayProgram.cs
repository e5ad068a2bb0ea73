/*
 * Starts one product's relay: with --http in the arguments it runs HttpRelay and returns its exit
 * code, otherwise it hosts the server over standard input and output with a pipe transport to the
 * bridge.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using ModelContextProtocol.Server;

using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>Runs a Model Context Protocol server of one product on standard input and output.</summary>
public static class RelayProgram
{
        public static async Task<int> RunAsync(RelayProduct product, string[] args)
        {
                Guard.ThrowIf.Argument.IsNull(product);
                Guard.ThrowIf.Argument.IsNull(args);
                if (args.Contains("--http"))
                        return await HttpRelay.RunAsync(product, product.Bridge.RelayFolder(), product.Bridge.RelayMarkerNameFor(BridgeContract.CurrentUser()), CancellationToken.None);

                var builder = Host.CreateApplicationBuilder(args);
                // A Trace threshold sends every log level to standard error, keeping standard
                // output for the stdio protocol.
                builder.Logging.AddConsole(options => options.LogToStandardErrorThreshold = LogLevel.Trace);
                builder.Services.AddRelay(new PipeBridgeTransport(product.Bridge), product).WithStdioServerTransport();
                await builder.Build().RunAsync();
                // Reached once the host stops.
                return 0;
        }
}
