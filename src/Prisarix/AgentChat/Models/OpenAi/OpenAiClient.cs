/*
 * Sends one chat request to an OpenAI-style chat-completions endpoint and streams back the model's
 * events. The constructor fixes the endpoint once through ResolveEndpoint and builds a request
 * writer from the options. Each StreamAsync call then reads the provider's key, serializes the
 * request into a POST and sends it through ModelHttp. A non-success response ends the call with
 * the error ModelHttp builds. Otherwise the response body goes to ModelHttp with a new
 * OpenAiStreamParser for that call.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Models.OpenAi;

internal sealed class OpenAiClient : IModelClient
{
    private const string ChatCompletionsPath = "/chat/completions";

    private readonly HttpClient _httpClient;
    private readonly Uri _endpoint;
    private readonly OpenAiModelOptions _options;
    private readonly IApiKeySource _keys;
    private readonly OpenAiRequestWriter _requestWriter;
    /// <summary>
    /// Passed through unchanged to ModelHttp when the stream is read; nothing here checks it, so
    /// any value, zero included, reaches that call.
    /// </summary>
    private readonly TimeSpan _streamIdleTimeout;

    public OpenAiClient(
        HttpClient httpClient,
        Uri baseAddress,
        OpenAiModelOptions options,
        IApiKeySource keys,
        TimeSpan streamIdleTimeout)
    {
        Guard.ThrowIf.Argument.IsNull(httpClient);
        Guard.ThrowIf.Argument.IsNull(baseAddress);
        Guard.ThrowIf.Argument.IsNull(options);
        Guard.ThrowIf.Argument.IsNull(keys);

        _httpClient = httpClient;
        _endpoint = ResolveEndpoint(baseAddress);
        _options = options;
        _keys = keys;
        _requestWriter = new OpenAiRequestWriter(options);
        _streamIdleTimeout = streamIdleTimeout;
    }

    public static Uri ResolveEndpoint(Uri baseAddress)
    {
        Guard.ThrowIf.Argument.IsNull(baseAddress);

        string path = baseAddress.AbsolutePath.TrimEnd('/');
        if (!path.EndsWith(ChatCompletionsPath, StringComparison.Ordinal))
        {
            path += path.Length == 0 ? "/v1/chat/completions" : ChatCompletionsPath;
        }

        return new UriBuilder(baseAddress) { Path = path }.Uri;
    }

    public async IAsyncEnumerable<ModelEvent> StreamAsync(
        ModelRequest request, [EnumeratorCancellation] CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(request);

        // Only a non-empty key is checked here and later sent as a bearer header; a null or empty
        // key produces a request with no Authorization header.
        string provider = _options.Model.Provider;
        string? key = _keys.GetKey(provider);
        if (!string.IsNullOrEmpty(key))
        {
            ModelHttp.CheckKey(provider, key);
        }

        using HttpRequestMessage message = CreateMessage(request, key);
        using HttpResponseMessage response = await ModelHttp
            .SendAsync(_httpClient, message, provider, cancellationToken)
            .ConfigureAwait(false);

        if (!response.IsSuccessStatusCode)
        {
            throw await ModelHttp.ReadErrorAsync(response, key, cancellationToken).ConfigureAwait(false);
        }

        await foreach (ModelEvent modelEvent in ModelHttp
            .ReadModelEventsAsync(response, provider, new OpenAiStreamParser(_options.Model),
                _streamIdleTimeout, cancellationToken)
            .ConfigureAwait(false))
        {
            yield return modelEvent;
        }
    }

    private HttpRequestMessage CreateMessage(ModelRequest request, string? key)
    {
        HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, _endpoint)
        {
            Content = new StringContent(_requestWriter.Write(request), System.Text.Encoding.UTF8, "application/json")
        };
        if (!string.IsNullOrEmpty(key))
        {
            message.Headers.TryAddWithoutValidation("Authorization", "Bearer " + key);
        }

        return message;
    }
}
