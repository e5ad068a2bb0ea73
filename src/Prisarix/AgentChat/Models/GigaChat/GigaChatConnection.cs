using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Prisarix.AgentChat.Hosting;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Models.GigaChat;

/// <summary>
/// The provider connection of GigaChat: the HTTP client, the sign-in and the file uploads, all of them shared by
/// the clients the registry creates.
/// </summary>
internal sealed class GigaChatConnection : ProviderConnection
{
    private readonly HttpClient _httpClient;

    public GigaChatConnection(
        HttpMessageHandler handler,
        Uri baseAddress,
        Uri authAddress,
        string providerId,
        IApiKeySource keys,
        IClock clock,
        TimeSpan signInPause,
        int signInRetries)
    {
        ThrowIf.Argument.IsNull(handler);
        ThrowIf.Argument.IsNull(baseAddress);
        ThrowIf.Argument.IsNull(authAddress);
        ThrowIf.Argument.IsNull(providerId);
        ThrowIf.Argument.IsNull(keys);
        ThrowIf.Argument.IsNull(clock);

        // The handler is not disposed with this client, so whoever passed it keeps it alive and
        // frees it.
        _httpClient = new HttpClient(handler, disposeHandler: false);

        BaseAddress = baseAddress;
        // The sign-in and the file uploads share one HTTP client, so they share its handler and
        // connections.
        SignIn = new GigaChatSignIn(_httpClient, authAddress, providerId, keys, clock, signInPause, signInRetries);
        Files = new GigaChatFiles(SignIn, baseAddress, keys);
    }

    public Uri BaseAddress { get; }

    public GigaChatSignIn SignIn { get; }

    /// <summary>
    /// Puts a chat's images where its requests reach them.
    /// </summary>
    public GigaChatFiles Files { get; }

    /// <inheritdoc />
    protected override IModelClient CreateClientCore(ModelClientOptions options)
    {
        ThrowIf.Argument.IsNull(options);

        var model = new GigaChatModelOptions(
            options.Model,
            options.ModelPrefix,
            options.Settings.MaxOutputTokens,
            options.Effort);

        return new GigaChatClient(this, model, options.Images, options.StreamIdleTimeout);
    }

    /// <inheritdoc />
    protected override void FreeManagedResources() => _httpClient.Dispose();
}
