/*
 * Lets only one non-exempt request run at a time. It tries the shared ConcurrencyGuard without
 * waiting and answers 503 when another request holds it. Otherwise it releases the guard after the
 * rest of the pipeline finishes, even when that throws.
 */
using Microsoft.AspNetCore.Http;

namespace Eldeza.Cds.Server.Http.Infrastructure;

public sealed class BusyMiddleware
{
    private readonly RequestDelegate _next;
    private readonly ConcurrencyGuard _guard;

    public BusyMiddleware(RequestDelegate next, ConcurrencyGuard guard)
    {
        _next = next;
        _guard = guard;
    }

    public async Task InvokeAsync(HttpContext context)
    {
        if (context.Request.Path.StartsWithSegments("/swagger", StringComparison.InvariantCultureIgnoreCase) ||
            context.Request.Path.StartsWithSegments("/ping", StringComparison.InvariantCultureIgnoreCase))
        {
            await _next(context).ConfigureAwait(false);
            return;
        }

        // Callers are turned away instead of queued, so a second request during a slow publish
        // gets 503 at once.
        if (!await _guard.TryLockAsync().ConfigureAwait(false))
        {
            context.Response.StatusCode = StatusCodes.Status503ServiceUnavailable;
            await context.Response.WriteAsync("Server is busy. Try again later.").ConfigureAwait(false);
            return;
        }

        try
        {
            await _next(context).ConfigureAwait(false);
        }
        finally
        {
            _guard.Release();
        }
    }
}
