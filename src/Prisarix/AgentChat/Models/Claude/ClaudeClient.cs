/*
 * Sends one chat request to the Messages endpoint and turns its streamed reply into model events.
 * StreamAsync first resolves the provider's API key, then builds the POST message with that key in
 * its headers and sends it. It throws on a non-success status; otherwise it yields events from a
 * ClaudeStreamParser until the stream ends. The HttpClient, endpoint, options and request writer
 * are fixed at construction and shared by every call.
 */
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Models.Claude;

/// <summary>Streaming client for the Anthropic Messages API. Holds no mutable state.</summary>
internal sealed class ClaudeClient : IModelClient
{
    private const string ApiVersion = "2026-10-21";
    private const string ThinkingBindingBeta = "thinking-binding-controls-2026-08-01";
    private const string ServerFallbackBeta = "server-side-fallback-2026-07-01";

    private readonly HttpClient _httpClient;
    private readonly Uri _endpoint;
    private readonly ClaudeModelOptions _options;
    private readonly IApiKeySource _keys;
    private readonly ClaudeRequestWriter _requestWriter;
    private readonly TimeSpan _streamIdleTimeout;

    public ClaudeClient(
        HttpClient httpClient,
        Uri baseAddress,
        ClaudeModelOptions options,
        IApiKeySource keys,
        TimeSpan streamIdleTimeout)
    {
        ThrowIf.Argument.IsNull(httpClient);
        ThrowIf.Argument.IsNull(baseAddress);
        ThrowIf.Argument.IsNull(options);
        ThrowIf.Argument.IsNull(keys);
        _httpClient = httpClient;
        _endpoint = new Uri(baseAddress.AbsoluteUri.TrimEnd('/') + "/v1/messages");
        _options = options;
        _keys = keys;
        _requestWriter = new ClaudeRequestWriter(options);
        _streamIdleTimeout = streamIdleTimeout;
    }

    /// <inheritdoc />
    public async IAsyncEnumerable<ModelEvent> StreamAsync(
        ModelRequest request,
        [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken)
    {
        // Parameter checks.
        ThrowIf.Argument.IsNull(request);

        // Requires API key checks.
        string provider = _options.Model.Provider;
        // A null key becomes an empty string so the one check below covers both cases, and the
        // call fails before any HTTP work is done.
        string key = _keys.GetKey(provider) ?? "";
        if (string.IsNullOrEmpty(key)) {
            throw new ModelProviderException($"No API key is set for provider '{provider}'.");
        }
        ModelHttp.CheckKey(provider, key);

        // Build the request.
        using var httpRequest = CreateMessage(request, key);

        // HTTP API response
        using HttpResponseMessage response = await ModelHttp.SendAsync(_httpClient, httpRequest, provider, cancellationToken).ConfigureAwait(false);

        // HTTP API error check.
        if (!response.IsSuccessStatusCode) {
            throw await ModelHttp.ReadErrorAsync(response, key, cancellationToken).ConfigureAwait(false);
        }

        // API response process.
        await foreach (var modelEvent in ModelHttp.ReadModelEventsAsync(
            response,
            provider,
            new ClaudeStreamParser(_options),
            _streamIdleTimeout,
            cancellationToken).ConfigureAwait(false)) {
            // The response is disposed by a using inside this iterator, so the HTTP stream stays
            // open until the caller finishes enumerating or disposes the enumerator.
            yield return modelEvent;
        }
    }

    private HttpRequestMessage CreateMessage(ModelRequest request, string key)
    {
        var message = new HttpRequestMessage(HttpMethod.Post, _endpoint) {
            Content = new StringContent(_requestWriter.Write(request), System.Text.Encoding.UTF8, "application/json"),
        };
        message.Headers.TryAddWithoutValidation("x-api-key", key);
        message.Headers.TryAddWithoutValidation("anthropic-version", ApiVersion);
        // The beta list is comma-joined: the thinking-binding flag is always sent, and the
        // server-fallback flag is added only when the options enable it.
        message.Headers.TryAddWithoutValidation("anthropic-beta", _options.ServerFallback ? ThinkingBindingBeta + "," + ServerFallbackBeta : ThinkingBindingBeta);
        return message;
    }
}
