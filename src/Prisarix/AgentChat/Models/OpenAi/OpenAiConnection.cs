/*
 * Owns one HttpClient, created at construction and shared by every OpenAiClient this connection
 * creates. Each client gets the same base address and key source, plus model options built per
 * call. Disposing the connection disposes that HttpClient, which leaves any client it created
 * without a usable HTTP client.
 */
using System;
using System.Net.Http;

namespace Prisarix.AgentChat.Models.OpenAi;

internal sealed class OpenAiConnection : ProviderConnection
{
    private readonly HttpClient _httpClient;
    private readonly Uri _baseAddress;
    private readonly IApiKeySource _keys;

    public OpenAiConnection(Uri baseAddress, IApiKeySource keys)
    {
        Guard.ThrowIf.Argument.IsNull(baseAddress);
        Guard.ThrowIf.Argument.IsNull(keys);

        _baseAddress = baseAddress;
        _keys = keys;
        _httpClient = new HttpClient();
    }

    protected override IModelClient CreateClientCore(ModelClientOptions options)
    {
        Guard.ThrowIf.Argument.IsNull(options);

        // From Settings only MaxOutputTokens is taken; the model, the prefix and the effort pass
        // through as given.
        OpenAiModelOptions modelOptions = new OpenAiModelOptions(
            options.Model, options.ModelPrefix, options.Settings.MaxOutputTokens, options.Effort);
        return new OpenAiClient(_httpClient, _baseAddress, modelOptions, _keys, options.StreamIdleTimeout);
    }

    protected override void FreeManagedResources()
    {
        _httpClient.Dispose();
    }
}
