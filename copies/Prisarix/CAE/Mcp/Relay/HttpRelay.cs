using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>Сборка бэкенда evviVel, выставляемого по Streamable HTTP.</summary>
public static class HttpRelay
{
    /// <summary>Собирает бэкенд; запускает его вызывающий, чтобы не смешивать сборку и хостинг.</summary>
    /// <param name="state">На каком порту выставлен и каким ключом закрыт адрес.</param>
    /// <param name="transport">Связь с evviVel.</param>
    /// <param name="product">Продукт (сведения и каталог действий).</param>
    public static WebApplication Build(HttpRelayState state, IBridgeTransport transport, RelayProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(state);
        Guard.ThrowIf.Argument.IsNull(transport);
        Guard.ThrowIf.Argument.IsNull(product);

        var builder = WebApplication.CreateSlimBuilder(
            new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });

        // Только адрес петли. Провайдеры логов убраны: бэкенд лог запросов не ведёт.
        builder.Logging.ClearProviders();
        // Listening on the loopback address only, on the port already picked and stored.
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, state.Port));

        builder.Services.AddRelay(transport, product).WithHttpTransport(options =>
        {
            // Вызов без сессии: каждый вызов выходит в evviVel отдельно.
            // EnableLegacySse отвечает и клиентам старого транспорта HTTP+SSE.
            options.SessionMode = ModelContextProtocol.AspNetCore.HttpServerSessionMode.Stateless;
            options.EnableLegacySse = true;
        });

        // CORS только для страниц с петли.
        // Чужое происхождение CORS пропускать к адресу не должен — см. middleware ниже.
        builder.Services.AddCors(cors => cors.AddDefaultPolicy(policy => policy
            .SetIsOriginAllowed(IsLocalOrigin)
            .AllowAnyMethod()
            .AllowAnyHeader()
            .WithExposedHeaders("Mcp-Session-Id")));

        var app = builder.Build();

        // Только петля с верным Host и Origin: защита от чужих страниц и DNS rebinding.
        app.Use(async (context, next) =>
        {
            if (IsLocal(context.Request, state.Port))
            {
                await next(context);
                return;
            }

            // The request ends here with 403 and no body; it reaches neither CORS nor the MCP
            // endpoint.
            context.Response.StatusCode = StatusCodes.Status403Forbidden;
        });

        // CORS runs after the local check, so a preflight from a foreign origin is refused before
        // CORS answers it.
        app.UseCors();

        // The key in the path closes the address to anyone who does not know it.
        app.MapMcp("/" + state.Key);

        return app;
    }

    /// <summary>Runs the relay under the session's single-instance marker named <paramref name="markerName"/>.</summary>
    /// <param name="product">Resolved product.</param>
    /// <param name="folder">The product's folder under <c>mcp-relay</c>.</param>
    /// <param name="markerName">Name of the synchronization event of this user's session. Another process
    /// already holding it makes this return <c>0</c> at once.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Process exit code: <c>0</c>, or <c>1</c> after a failure written to the error log.</returns>
    public static async Task<int> RunAsync(
        RelayProduct product,
        string folder,
        string markerName,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(folder);
        Guard.ThrowIf.Argument.IsNull(markerName);

        // Held for the whole run: a second run under the same name returns at once.
        using var marker = new EventWaitHandle(
            false,
            EventResetMode.ManualReset,
            markerName,
            out var first);

        // Another relay of this user already runs; this one leaves with success without touching
        // the state file.
        if (!first)
        {
            return 0;
        }

        try
        {
            var previous = Prisarix.CAE.AiBridge.Contract.HttpRelayFiles.ReadState(folder);
            // The stored port and key are reused, so a client's saved address stays valid across
            // restarts.
            var state = new HttpRelayState(
                PortPicker.Pick(previous?.Port),
                previous?.Key ?? NewKey(),
                Environment.ProcessId,
                Environment.ProcessPath ?? string.Empty);

            var app = Build(state, new PipeBridgeTransport(product.Bridge), product);

            try
            {
                await app.StartAsync(cancellationToken);
                // The state is written only after Kestrel listens, so a reader never finds a port
                // that is not served yet.
                Prisarix.CAE.AiBridge.Contract.HttpRelayFiles.WriteState(folder, state);

                // The state file is written: the marker tells that the relay is up.
                marker.Set();

                await app.WaitForShutdownAsync(cancellationToken);
                return 0;
            }
            finally
            {
                // The app is never null at this point.
                if (app is not null)
                {
                    await app.DisposeAsync();
                }
            }
        }

        // A cancellation is not a failure of the relay.
        catch (Exception exception) when (exception is not OperationCanceledException)
        {
            // The error goes to the relay's own log file, since the web host has no log providers.
            Prisarix.CAE.AiBridge.Contract.HttpRelayFiles.AppendError(
                Path.Combine(folder, product.Bridge.RelayErrorLogName),
                exception.ToString());

            return 1;
        }
    }

    /// <summary>Запрос с петли, не с чужого сайта, с верным Host.</summary>
    private static bool IsLocal(HttpRequest request, int port)
    {
        if (IsLoopbackName(request.Host.Host) && request.Host.Port == port)
        {
            // Клиент MCP не шлёт Origin, и ему хватает совпадения Host.
            // Браузер Origin шлёт, и тогда пропускается только страница с адреса петли.
            return string.IsNullOrEmpty(request.Headers.Origin) || IsLocalOrigin(request.Headers.Origin!);
        }

        return false;
    }

    /// <summary>
    /// Any scheme and port pass here; only the host of the origin must be a loopback name.
    /// </summary>
    private static bool IsLocalOrigin(string origin)
        => Uri.TryCreate(origin, UriKind.Absolute, out var uri) && IsLoopbackName(uri.Host);

    /// <summary>
    /// Only these two names count as loopback: ::1 and other 127.x addresses are refused.
    /// </summary>
    private static bool IsLoopbackName(string host) => host == "127.0.0.1" || string.Equals(host, "localhost",
        StringComparison.OrdinalIgnoreCase);

    /// <summary>Ключ сессии в адресе: браузерная страница неизвестна, пока не угадает его.</summary>
    private static string NewKey() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
}
