using System;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Models;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// Makes model clients for the models of one <see cref="ChatSettings"/>, over the shared
/// connections of their providers.
/// </summary>
internal sealed class ModelClientFactory : IModelClientFactory
{
    private readonly ChatSettings _settings;
    private readonly ProviderConnections _connections;
    private readonly IImageCodec _imageCodec;

    /// <summary>
    /// Initializes a new instance of the <see cref="ModelClientFactory"/> class.
    /// </summary>
    /// <param name="settings">The settings whose models the clients talk to.</param>
    /// <param name="connections">The open connections of the providers; must outlive the clients.</param>
    /// <param name="imageCodec">The codec that prepares the images of requests.</param>
    public ModelClientFactory(ChatSettings settings, ProviderConnections connections, IImageCodec imageCodec)
    {
        Guard.ThrowIf.Argument.IsNull(settings);
        Guard.ThrowIf.Argument.IsNull(connections);
        Guard.ThrowIf.Argument.IsNull(imageCodec);

        _settings = settings;
        _connections = connections;
        _imageCodec = imageCodec;
    }

    /// <inheritdoc/>
    /// <exception cref="ArgumentException">The settings have no such provider or model.</exception>
    public IModelClient Create(ModelId model)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        var provider = _settings.FindProvider(model.Provider)
            ?? throw new ArgumentException($"The provider '{model.Provider}' is not in the settings.", nameof(model));
        var modelSettings = provider.FindModel(model.Model)
            ?? throw new ArgumentException($"The model '{model.Model}' of provider '{model.Provider}' is not in the settings.", nameof(model));

        // The connection is kept by the provider's id and rebuilt only when its settings change.
        var connection = _connections.Connect(provider, _settings.Limits);
        var prefix = _settings.FindModelPrefix(provider);

        return connection.CreateClient(new ModelClientOptions(
            model,
            string.IsNullOrEmpty(prefix) ? null : prefix,
            modelSettings,
            _settings.FindRequestEffort(model),
            new ImagePreparation(_imageCodec, _settings.Attachments),
            _settings.Limits.StreamIdleTimeout));
    }
}
