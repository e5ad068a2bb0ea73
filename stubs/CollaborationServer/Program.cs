// Stand-in for the collaboration server: an in-memory store of one model per project branch, spoken to over HTTP
// by Evos.Api.CollaborationRepository. Start: dotnet run --project stubs/CollaborationServer -- --urls http://127.0.0.1:PORT
//   GET  /ping                                          -> "OK"
//   GET  /projects/{project}/branches/{branch}/model    -> 200 {"Revision": n, "Model": {...}}, or 404 when nothing was published
//   PUT  /projects/{project}/branches/{branch}/model    -> 200 {"Revision": n}; the body must be a JSON object (else 400)
// Revisions count from 1 per branch. Nothing is written to disk: a restart starts empty.
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
builder.Logging.AddSimpleConsole(options => options.SingleLine = true);

var app = builder.Build();
var branches = new ConcurrentDictionary<(string Project, string Branch), BranchHead>();

app.MapGet("/ping", () => Results.Ok("OK"));

app.MapGet("/projects/{project}/branches/{branch}/model", (string project, string branch) =>
    branches.TryGetValue((project, branch), out var head)
        ? Results.Json(new { head.Revision, Model = JsonNode.Parse(head.ModelJson) }, JsonOptions.PascalCase)
        : Results.NotFound());

app.MapPut("/projects/{project}/branches/{branch}/model", async (string project, string branch, HttpRequest request) =>
{
    string text;
    using (var reader = new StreamReader(request.Body))
    {
        text = await reader.ReadToEndAsync();
    }

    try
    {
        if (JsonNode.Parse(text) is not JsonObject)
        {
            return Results.BadRequest("The model must be a JSON object.");
        }
    }
    catch (JsonException exception)
    {
        return Results.BadRequest($"The model is not valid JSON: {exception.Message}");
    }

    var head = branches.AddOrUpdate(
        (project, branch),
        _ => new BranchHead(1, text),
        (_, old) => new BranchHead(old.Revision + 1, text));
    app.Logger.LogInformation("{Project}/{Branch}: revision {Revision}", project, branch, head.Revision);
    return Results.Json(new { head.Revision }, JsonOptions.PascalCase);
});

app.Run();

internal sealed record BranchHead(long Revision, string ModelJson);

internal static class JsonOptions
{
    public static readonly JsonSerializerOptions PascalCase = new() { PropertyNamingPolicy = null };
}
