/*
 * Exposes the collaboration repository over HTTP. Each handler builds a RepositoryLocation from
 * the serverUrl, project and branch query values. It then calls the injected
 * ICollaborationRepository singleton synchronously and returns the result as JSON, using the
 * serializer options from Program. Each call runs while BusyMiddleware holds the single request
 * slot.
 */
using Microsoft.AspNetCore.Mvc;
using Evos.Api.CollaborationRepository;

namespace Eldeza.Cds.Server.Http.Endpoints;

public static class CollabEndpoints
{
    public static void MapCollabEndpoints(this IEndpointRouteBuilder app)
    {
        app.MapGet("/collablevels", ([FromQuery] string serverUrl, [FromQuery] string project, [FromQuery] string branch, ICollaborationRepository collaborationService) =>
        {
            var result = collaborationService.GetLevels(new RepositoryLocation(serverUrl, project, branch));
            return Results.Ok(result);
        })
        .WithName("Get Levels from Collaboration Server");

        app.MapGet("/collabproductstructure", ([FromQuery] string serverUrl, [FromQuery] string project, [FromQuery] string branch, [FromQuery] string productName, ICollaborationRepository collabService) =>
        {
            var result = collabService.GetProductStructure(new RepositoryLocation(serverUrl, project, branch), productName);
            return Results.Ok(result); 
        })
        .WithName("Get Product Structure from Collaboration Server");

        // The raw request body stream goes straight to Publish. Program turns on synchronous IO
        // for /collabdtr so that Publish may read this stream synchronously.
        app.MapPut("/collabdtr", ([FromQuery] string serverUrl, [FromQuery] string project, [FromQuery] string branch, HttpRequest request, ICollaborationRepository collaborationService) =>
        {
            var result = collaborationService.Publish(new RepositoryLocation(serverUrl, project, branch), request.Body);
            return Results.Ok(result);
        })
        .WithName("Import Data to Collaboration Server");
    }
}
