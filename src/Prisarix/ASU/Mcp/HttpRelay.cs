/*
 * Runs a loopback-only HTTP server that hosts the same tools as the stdio program, at a path made
 * from a random key. RunAsync first claims a named manual-reset event, and only the process that
 * created it goes on. That process reads the stored state, picks a port, builds and starts the
 * app, writes the state, then sets the event and waits for shutdown. Build puts a middleware ahead
 * of CORS and the MCP endpoint. It answers 403 to any request whose Host name or port is wrong, or
 * whose Origin is present and not loopback. Failures other than cancellation are appended to an
 * error file and give 1.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using ModelContextProtocol.AspNetCore;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Common.Guard;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Mcp;

public static class HttpRelay
{
    /// <summary>
    /// Wires the same in-process tools as stdio behind the Streamable HTTP
    /// transport, and only on loopback: a browser page can reach this port, so
    /// the origin, the host and the port have to be checked by hand.
    /// </summary>
    public static WebApplication Build(HttpRelayState state, IBridgeTransport transport)
    {
        ThrowIf.Argument.IsNull(state, nameof(state));
        ThrowIf.Argument.IsNull(transport, nameof(transport));

        var builder = WebApplication.CreateSlimBuilder(
            new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });

        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, state.Port));
        builder.Services.AddRelay(transport)
            .WithHttpTransport(options =>
            {
                // Stateless mode keeps no session between requests.
                options.SessionMode = HttpServerSessionMode.Stateless;
                options.EnableLegacySse = true;
            });
        builder.Services.AddCors(cors => cors.AddDefaultPolicy(policy => policy
            .SetIsOriginAllowed(IsLocalOrigin)
            .AllowAnyMethod()
            .AllowAnyHeader()
            .WithExposedHeaders("Mcp-Session-Id")));

        var app = builder.Build();

        // This runs before UseCors and MapMcp, so a refused request gets a bare 403 and never
        // reaches CORS handling or the tools.
        app.Use(async (context, next) =>
        {
            if (IsLocal(context.Request, state.Port))
            {
                await next(context);
            }
            else
            {
                context.Response.StatusCode = StatusCodes.Status403Forbidden;
            }
        });
        app.UseCors();
        // A caller has to know the key held in the state file to reach the endpoint.
        app.MapMcp("/" + state.Key);

        return app;
    }

    /// <summary>
    /// Picks a port, listens on it, and publishes what it chose, until told to
    /// stop. Returning 0 on a second copy keeps it from serving or overwriting.
    /// </summary>
    public static async Task<int> RunAsync(string folder, string markerName, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(folder, nameof(folder));
        ThrowIf.Argument.IsNull(markerName, nameof(markerName));

        // owned is true only for the call that created the named event. A second copy sees false
        // and returns 0 before reading or writing any state.
        using var marker = new EventWaitHandle(false, EventResetMode.ManualReset, markerName, out var owned);

        if (!owned)
        {
            return 0;
        }

        try
        {
            var stored = HttpRelayFiles.ReadState(folder);
            // Reusing the stored key and port keeps the URL stable across runs. A missing state
            // file gives a new key, and if the stored port is taken, the first free port in the
            // range is used.
            var state = new HttpRelayState(PortPicker.Pick(stored?.Port), stored?.Key ?? NewKey(),
                Environment.ProcessId, Environment.ProcessPath ?? string.Empty);

            var app = Build(state, new PipeBridgeTransport());

            try
            {
                await app.StartAsync(cancellationToken);
                // The state is written only after StartAsync succeeds, so the file names a port
                // that is already bound.
                HttpRelayFiles.WriteState(folder, state);
                // Only now, when a stopper can both find us and reach Kestrel's shutdown.
                marker.Set();

                await app.WaitForShutdownAsync(cancellationToken);

                return 0;
            }
            finally
            {
                await app.DisposeAsync();
            }
        }
        catch (Exception exception) when (exception is not OperationCanceledException)
        {
            HttpRelayFiles.AppendError(folder, exception.ToString());

            return 1;
        }
    }

    private static bool IsLocal(HttpRequest request, int port)
        => IsLoopbackName(request.Host.Host)
           && request.Host.Port == port
           && (string.IsNullOrEmpty(request.Headers.Origin) || IsLocalOrigin(request.Headers.Origin!));

    private static bool IsLocalOrigin(string origin)
        => Uri.TryCreate(origin, UriKind.Absolute, out var uri) && IsLoopbackName(uri.Host);

    private static bool IsLoopbackName(string host)
        => host == "127.0.0.1" || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// 16 random bytes become 32 lowercase hex characters.
    /// </summary>
    private static string NewKey()
        => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
}
