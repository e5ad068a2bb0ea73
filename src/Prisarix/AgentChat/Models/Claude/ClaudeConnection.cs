/*
 * Makes Anthropic model clients that all reuse one HttpClient. That HttpClient is created in the
 * constructor and disposed when the connection frees its managed resources, so clients made here
 * depend on the connection staying undisposed.
 */
using System;
using System.Net.Http;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Models.Claude;

/// <summary>An open Anthropic connection; clients created from it share one HTTP client.</summary>
internal sealed class ClaudeConnection : ProviderConnection
{
    private readonly HttpClient _httpClient;
    private readonly Uri _baseAddress;
    private readonly IApiKeySource _keys;

    public ClaudeConnection(Uri baseAddress, IApiKeySource keys)
    {
        ThrowIf.Argument.IsNull(baseAddress);
        ThrowIf.Argument.IsNull(keys);
        _baseAddress = baseAddress;
        _keys = keys;
        _httpClient = new HttpClient();
    }

    /// <inheritdoc />
    protected override IModelClient CreateClientCore(ModelClientOptions options)
    {
        ThrowIf.Argument.IsNull(options);
        // Per-call settings are resolved here into ClaudeModelOptions, whose constructor rejects a
        // zero or negative MaxOutputTokens before any client exists.
        var modelOptions = new ClaudeModelOptions(
            options.Model,
            options.ModelPrefix,
            options.Settings.MaxOutputTokens,
            options.Effort,
            options.Settings.ServerFallback);
        return new ClaudeClient(_httpClient, _baseAddress, modelOptions, _keys, options.StreamIdleTimeout);
    }

    /// <inheritdoc />
    protected override void FreeManagedResources() => _httpClient.Dispose();
}
