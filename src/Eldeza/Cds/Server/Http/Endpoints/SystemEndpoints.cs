/*
 * Maps /ping, which logs and answers OK. BusyMiddleware exempts it, so it still answers during
 * long repository calls.
 */
namespace Eldeza.Cds.Server.Http.Endpoints;

public static class SystemEndpoints
{
    public static void MapSystemEndpoints(this IEndpointRouteBuilder app)
    {
        app.MapGet("/ping", (ILogger<Program> logger) =>
        {
            logger.LogInformation("* PING *");
            return Results.Ok("OK");
        })
        .WithName("Ping");
    }
}
