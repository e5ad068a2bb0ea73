using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// Talks to the collaboration server over HTTP. A branch's model is one resource:
/// <c>GET {serverUrl}/projects/{project}/branches/{branch}/model</c> answers 200 with
/// <c>{"Revision": n, "Model": {...}}</c> or 404 when nothing was published yet, and
/// <c>PUT</c> of the same address with the model as a JSON body answers <c>{"Revision": n}</c>.
/// The calls are synchronous: the repository's callers run on a worker thread or a request thread.
/// </summary>
internal sealed class CollaborationServerClient
{
    /// <summary>
    /// One client for the process, so repositories built per scope do not each hold sockets.
    /// </summary>
    private static readonly HttpClient SharedHttpClient = new HttpClient { Timeout = TimeSpan.FromMinutes(5) };

    private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

    /// <summary>
    /// The branch's current model, or null when the server has none for it.
    /// </summary>
    /// <exception cref="HttpRequestException">The server is unreachable or answered with an error.</exception>
    public BranchHead GetHead(RepositoryLocation location)
    {
        using (var response = SharedHttpClient.GetAsync(ModelUri(location)).GetAwaiter().GetResult())
        {
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }

            EnsureSuccess(response);
            var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            return JsonSerializer.Deserialize<BranchHead>(text, JsonOptions);
        }
    }

    /// <summary>
    /// Stores <paramref name="model"/> as the branch's new model and returns the revision it got.
    /// </summary>
    /// <exception cref="HttpRequestException">The server is unreachable or answered with an error.</exception>
    public long PutModel(RepositoryLocation location, JsonNode model)
    {
        using (var content = new StringContent(model.ToJsonString(), Encoding.UTF8, "application/json"))
        using (var response = SharedHttpClient.PutAsync(ModelUri(location), content).GetAwaiter().GetResult())
        {
            EnsureSuccess(response);
            var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            var head = JsonSerializer.Deserialize<BranchHead>(text, JsonOptions);
            return head?.Revision ?? throw new HttpRequestException("The collaboration server did not return the new revision.");
        }
    }

    /// <summary>
    /// Project and branch are escaped, so "a/b" stays one path segment.
    /// </summary>
    private static Uri ModelUri(RepositoryLocation location)
    {
        return new Uri(location.ServerUrl.TrimEnd('/') +
                       "/projects/" + Uri.EscapeDataString(location.Project) +
                       "/branches/" + Uri.EscapeDataString(location.Branch) +
                       "/model");
    }

    private static void EnsureSuccess(HttpResponseMessage response)
    {
        if (!response.IsSuccessStatusCode)
        {
            var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            throw new HttpRequestException($"The collaboration server answered {(int)response.StatusCode} ({response.ReasonPhrase}): {body}");
        }
    }

    /// <summary>
    /// A branch's model with its revision, as the server sends it.
    /// </summary>
    internal sealed class BranchHead
    {
        public long Revision { get; set; }

        public JsonNode Model { get; set; }
    }
}
