using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Prisarix.CAE.AiBridge.Contract;
using ModelContextProtocol.AspNetCore;

namespace Prisarix.ASU.Mcp.Relay;

/// <summary>The server of models that must be connected by a web address: it does not spawn a process, it waits until Claude connects to its address.</summary>
/// <remarks>The session mode is Stateless, and the legacy SSE endpoint serves the models that do not speak Streamable HTTP.
/// Kestrel listens on 127.0.0.1 only; CORS lets in the pages of this machine only, and the address carries a random key, so the routes cannot be guessed.</remarks>
public static class HttpRelay
{
    /// <summary>Builds the web relay of one evviVel on the port and under the key of the state.</summary>
    /// <param name="state">The port and the random key of the relay.</param>
    /// <param name="transport">The way to the copies of evviVel.</param>
    /// <param name="product">The product of the relay.</param>
    /// <remarks>A request that does not come to this very host and port, or that comes from a page of another machine, is refused with 403.</remarks>
    public static WebApplication Build(HttpRelayState state, IBridgeTransport transport, RelayProduct product)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(state, nameof(state));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(transport, nameof(transport));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        // The content root is the program folder, so the relay does not depend on the folder it
        // was started from.
        var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions() { ContentRootPath = AppContext.BaseDirectory });
        // Logging is cleared: the relay may run with standard streams that belong to the MCP
        // client.
        builder.Logging.ClearProviders();
        // Bound to the loopback address only, so other machines cannot connect at all.
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(System.Net.IPAddress.Loopback, state.Port));
        builder.Services.AddRelay(transport, product).WithHttpTransport(options =>
        {
            // Stateless: every request stands alone, so a restart of the relay loses no session a
            // client still holds.
            options.SessionMode = HttpServerSessionMode.Stateless;
            options.EnableLegacySse = true;
        });
        // The session header is exposed so a browser page on this machine can read it.
        builder.Services.AddCors(cors => cors.AddDefaultPolicy(policy => policy.SetIsOriginAllowed(IsLocalOrigin).AllowAnyMethod().AllowAnyHeader().WithExposedHeaders("Mcp-Session-Id")));
        var app = builder.Build();
        app.Use(async (context, next) =>
        {
            if (!IsLocal(context.Request, state.Port))
            {
                context.Response.StatusCode = 403;
                return;
            }
            await next();
        });
        app.UseCors();
        // The route is the random key, so only a client that read the state file knows the
        // address.
        app.MapMcp("/" + state.Key);
        return app;
    }

    /// <summary>Runs the web relay of one evviVel until it is shut down.</summary>
    /// <param name="product">The product of the relay.</param>
    /// <param name="folder">The settings folder of the relay.</param>
    /// <param name="markerName">The name of the marker of the relay of this evviVel.</param>
    /// <param name="cancellationToken">To stop the relay.</param>
    /// <remarks>The named marker lets only one relay run; it is set once the relay listens and its state is written.
    /// The stored port and key repeat the address of the last start, and a new key is random, so no other local program guesses the way to evviVel.</remarks>
    public static async Task<int> RunAsync(RelayProduct product, string folder, string markerName, CancellationToken cancellationToken)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(folder, nameof(folder));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(markerName, nameof(markerName));
        // A named handle shared by all processes of the session; when it already exists, another
        // relay owns evviVel and this one exits with 0.
        using var marker = new EventWaitHandle(false, EventResetMode.ManualReset, markerName, out var created);
        if (!created)
        {
            return 0;
        }
        try
        {
            var stored = HttpRelayFiles.ReadState(folder);
            // A stored key is kept so clients configured with the old address keep working; the
            // port is reused only while free.
            var state = new HttpRelayState(PortPicker.Pick(stored?.Port), stored?.Key ?? NewKey(), Environment.ProcessId, Environment.ProcessPath ?? string.Empty);
            var app = Build(state, new PipeBridgeTransport(product.Bridge), product);
            await using (app)
            {
                await app.StartAsync(cancellationToken);
                // The state is written only after Kestrel listens, so a reader never finds an
                // address nobody answers.
                HttpRelayFiles.WriteState(folder, state);
                // Set last: waiters learn of the relay only once its state file is complete.
                marker.Set();
                await app.WaitForShutdownAsync(cancellationToken);
                return 0;
            }
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            HttpRelayFiles.AppendError(Path.Combine(folder, product.Bridge.RelayErrorLogName), ex.ToString());
            return 1;
        }
    }

    /// <summary>Whether the request comes to this very machine and this very port, and a page sends it only from this machine.</summary>
    private static bool IsLocal(HttpRequest request, int port) => IsLoopbackName(request.Host.Host) && request.Host.Port == port && (string.IsNullOrEmpty(request.Headers.Origin.ToString()) || IsLocalOrigin(request.Headers.Origin.ToString()));

    /// <summary>Whether the origin is this very machine, whatever its port was.</summary>
    private static bool IsLocalOrigin(string origin) => Uri.TryCreate(origin, UriKind.Absolute, out var uri) && IsLoopbackName(uri.Host);

    /// <summary>Whether the host is the address of this machine.</summary>
    private static bool IsLoopbackName(string host) => host is "127.0.0.1" || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase);

    /// <summary>Creates the secret of the addresses of the web: it hides the way to evviVel from the other programs of the machine.</summary>
    private static string NewKey() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
}
