/*
 * Sends Evos collaboration requests over HTTP to a fixed local service address. Ping makes a plain
 * GET capped at five seconds and turns every failure into false. The other methods check their
 * arguments, build a request URI whose query string carries the server URL, project, branch and,
 * where needed, the product name, then hand it to the GET or request helpers inherited from
 * ApiClientBase. PostCollabDtr wraps the model and serializer in an EvosModelSerializeContent that
 * lives until the request completes.
 */
using Prisarix.CAE.Http.Interfaces;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Evos.Api.Model.Output;
using Evos.Api.Model.Read;
using RestSharp;
using Evos.Api.Model.Serialization.Interfaces;
using Evos.Api.CollaborationRepository;
using Evos.Api.Model;
using Prisarix.CAE.Evos.Models;
using Prisarix.Utils;

namespace Prisarix.CAE.Http;

[Component(Singleton: false)]
public sealed class HttpEvosApiClient : ApiClientBase, IHttpEvosApiClient
{
    private const string BaseUrl = "http://localhost:5001/";

    /// <summary>
    /// Cap on Ping's duration, applied on top of whatever token the caller supplies.
    /// </summary>
    private const int PingTimeoutSeconds = 5;

    #region . Ctors .

    public HttpEvosApiClient(IHttpFactory httpFactory) : base(httpFactory)
    {
        Guard.ThrowIf.Argument.IsNull(httpFactory, nameof(httpFactory));
    }

    #endregion

    #region . Methods .

    public async Task<bool> Ping(CancellationToken cancellationToken)
    {
        using CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        // The linked source cancels when either the caller's token is cancelled or five seconds
        // pass, whichever happens first.
        cts.CancelAfter(TimeSpan.FromSeconds(PingTimeoutSeconds));

        try
        {
            using HttpResponseMessage response = await GetHttpClient().GetAsync(BaseUrl + "ping", cts.Token);

            // A reply with a non-2xx status counts as a failed ping even though the service
            // answered.
            return response.IsSuccessStatusCode;
        }
        catch
        {
            // Any exception, including the OperationCanceledException from the timeout or from the
            // caller's own token, becomes false instead of being rethrown.
            return false;
        }
    }

    public async Task<OperationResult<List<EvosLevelLocation>>> GetCollabLevels(
        string serverUrl,
        string project,
        string branch,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(branch, nameof(branch));

        // The connection details travel only in the query string; GET requests here carry no body.
        Uri requestUri = BuildCollabUri("collablevels", serverUrl, project, branch);

        return await GetAsync<OperationResult<List<EvosLevelLocation>>>(requestUri, cancellationToken);
    }

    public async Task<OperationResult<EvosProductStructure>> GetCollabProductStructure(
        string serverUrl,
        string project,
        string branch,
        string productName,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(branch, nameof(branch));
        Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));

        Uri requestUri = BuildCollabUri("collabproductstructure", serverUrl, project, branch, productName);

        return await GetAsync<OperationResult<EvosProductStructure>>(requestUri, cancellationToken);
    }

    public async Task<OperationResult<PublishResult>> PostCollabDtr(
        string serverUrl,
        string project,
        string branch,
        IReadOnlyExchangeModel model,
        IExchangeModelSerializer serializer,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(branch, nameof(branch));
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));

        Uri requestUri = BuildCollabUri("collabdtr", serverUrl, project, branch);

        using EvosModelSerializeContent content = new(model, serializer);

        // The using declaration keeps the content alive until the awaited request finishes and
        // disposes it afterwards.
        return await RequestOperationResult<PublishResult>(HttpMethod.Put, requestUri, content, cancellationToken);
    }

    private Uri BuildCollabUri(
        string endpoint,
        string serverUrl,
        string project,
        string branch)
    {
        // Builds the path first; the query is set separately below.
        UriBuilder builder = new(BaseUrl + endpoint);

        // Each value is percent-escaped so that characters such as '&', '=' or spaces cannot split
        // the query: a branch of "dev/a b" is sent as "dev%2Fa%20b".
        string query =
            $"serverUrl={Uri.EscapeDataString(serverUrl)}" +
            $"&project={Uri.EscapeDataString(project)}" +
            $"&branch={Uri.EscapeDataString(branch)}";

        // Assigning Query replaces any query already on the builder.
        builder.Query = query;

        return builder.Uri;
    }

    private Uri BuildCollabUri(
        string endpoint,
        string serverUrl,
        string project,
        string branch,
        string productName)
    {
        // Same as the overload above, with productName appended as a fourth query parameter.
        UriBuilder builder = new(BaseUrl + endpoint);

        string query =
            $"serverUrl={Uri.EscapeDataString(serverUrl)}" +
            $"&project={Uri.EscapeDataString(project)}" +
            $"&branch={Uri.EscapeDataString(branch)}" +
            $"&productName={Uri.EscapeDataString(productName)}";

        builder.Query = query;

        return builder.Uri;
    }

    #endregion
}
