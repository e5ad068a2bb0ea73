using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using ModelContextProtocol.AspNetCore;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>
/// The shared relay of one product: a loopback HTTP listener that any number of
/// AI clients can connect to in Streamable HTTP transport or Server-Sent Events
/// compatibility mode, while this .NET relay shares one exchange stream to the evviVel thread.
/// </summary>
/// <remarks>
/// <para>
/// Security: the listener is bound to the loopback address and nothing else,
/// and the relay keeps a random 32-character lowercase hexadecimal key in its
/// state.  Every request is checked: its host must be the loopback address on
/// the listener's port -- Host validation, which closes DNS rebinding --, a
/// browser origin must be loopback too, and its path must begin with that key.
/// </para>
/// <para>
/// One named marker keeps one relay running: a second start finds the marker
/// taken and ends at once.  A relay that fails records the error in the relay
/// folder.
/// </para>
/// </remarks>
public static class HttpRelay {
    /// <param name="state">
    /// The connection details the relay publishes in its state file.
    /// </param>
    /// <param name="transport">The exchange with the evviVel thread.</param>
    /// <param name="product">The product the relay serves.</param>
    /// <returns>The web application, not yet started.</returns>
    public static WebApplication Build(HttpRelayState state, IBridgeTransport transport, RelayProduct product) {
        Guard.ThrowIf.Argument.IsNull(state);
        Guard.ThrowIf.Argument.IsNull(transport);
        Guard.ThrowIf.Argument.IsNull(product);
        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions {
            ContentRootPath = AppContext.BaseDirectory
        });
        builder.Logging.ClearProviders();
        // Only the loopback address is bound, so no other machine can reach the listener.
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, state.Port));
        builder.Services.AddRelay(transport, product).WithHttpTransport(options => {
            // Every client gets its own session, so many clients share the one relay without
            // mixing their calls.
            // (a stateful server also maps the Server-Sent Events compatibility endpoints, /sse and /message)
            options.Stateless = false;
        });
        builder.Services.AddCors(cors => cors.AddDefaultPolicy(policy => policy
            .SetIsOriginAllowed(IsLocalOrigin)
            .AllowAnyMethod()
            .AllowAnyHeader()
            .WithExposedHeaders("Mcp-Session-Id")));
        WebApplication app = builder.Build();
        // Runs before CORS and the endpoint, so a foreign host, port or origin gets a 403 before
        // anything else sees the request.
        app.Use(async (context, next) => {
            if (IsLocal(context.Request, state.Port)) {
                await next(context);
            }
            else {
                context.Response.StatusCode = StatusCodes.Status403Forbidden;
            }
        });
        app.UseCors();
        // The key is the path: a request without it finds no endpoint.
        app.MapMcp($"/{state.Key}");
        return app;
    }

    /// <summary>
    /// Runs the relay until the host shuts down, unless another relay already
    /// holds the marker.
    /// </summary>
    /// <remarks>
    /// The port and key of a stored state are taken again when they can be, so
    /// clients keep their address; the state is written once the listener runs.
    /// </remarks>
    /// <param name="product">The product the relay serves.</param>
    /// <param name="folder">The relay folder holding the state file and the error log.</param>
    /// <param name="markerName">The name of the marker that keeps one relay running.</param>
    /// <param name="cancellationToken">Cancellation of the run.</param>
    /// <returns>0 when the relay ended or another one runs already, 1 when it failed.</returns>
    public static async Task<int> RunAsync(
        RelayProduct product,
        string folder,
        string markerName,
        CancellationToken cancellationToken
    ) {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(folder);
        Guard.ThrowIf.Argument.IsNull(markerName);
        using WaitHandle marker = Marker(markerName, out bool createdNew);
        if (!createdNew) {
            // Another relay holds the marker: this start ends as a success.
            return 0;
        }
        try {
            HttpRelayState? stored = HttpRelayFiles.ReadState(folder);
            HttpRelayState state = new(
                PortPicker.Pick(stored?.Port),
                stored?.Key ?? NewKey(),
                Environment.ProcessId,
                Environment.ProcessPath ?? string.Empty
            );
            await using WebApplication app = Build(state, new PipeBridgeTransport(product.Bridge), product);
            await app.StartAsync(cancellationToken);
            // Written only after the listener started, so the state file never names a port nobody
            // listens on.
            HttpRelayFiles.WriteState(folder, state);
            (marker as EventWaitHandle)?.Set();
            await app.WaitForShutdownAsync(cancellationToken);
            return 0;
        }
        catch (Exception ex) when (ex is not OperationCanceledException) {
            HttpRelayFiles.AppendError(Path.Combine(folder, product.Bridge.RelayErrorLogName), ex.ToString());
            return 1;
        }
    }

    /// <remarks>
    /// Non-loopback hosts, mismatched ports and a non-empty browser origin
    /// outside loopback are 403s; well-formed loopback traffic falls through
    /// to the MCP endpoint.
    /// </remarks>
    private static bool IsLocal(HttpRequest request, int port) =>
        IsLoopbackName(request.Host.Host) &&
        request.Host.Port == port &&
        (string.IsNullOrEmpty(request.Headers.Origin) || IsLocalOrigin(request.Headers.Origin!));

    private static bool IsLocalOrigin(string origin) =>
        Uri.TryCreate(origin, UriKind.Absolute, out Uri? uri) && IsLoopbackName(uri.Host);

    private static bool IsLoopbackName(string host) =>
        host == "127.0.0.1" || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase);

    /// <remarks>
    /// Where named events are not supported (a run under Unix), a named mutex held for the whole run
    /// keeps the one relay; the state file, written once the listener runs, is then the only sign that
    /// the relay is ready.
    /// </remarks>
    private static WaitHandle Marker(string name, out bool createdNew) =>
        OperatingSystem.IsWindows()
            ? new EventWaitHandle(false, EventResetMode.ManualReset, name, out createdNew)
            : new Mutex(true, name, out createdNew);

    private static string NewKey() =>
        Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
}
