using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Models;
using Prisarix.AgentChat.Models.Claude;
using Prisarix.AgentChat.Models.GigaChat;
using Prisarix.AgentChat.Models.OpenAi;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Settings;

/// <summary>The chat's provider connections, one per provider the dialog ships — and only while chat is enabled.</summary>
/// <remarks>
/// <para>
/// One per open chat instance: the dialogs are modal to one another, so an instance survives <b>Settings → Apply → back to chat</b>.
/// Keeping the instance settings calls for changes to be judged: a connection is <b>rebuilt</b> only when its provider's
/// <strong>wire</strong> inputs changed (its <see cref="ConnectionSettings"/>), kept when only what it bakes into each request
/// changed (that test compares every field). Otherwise a disposable GigaChat connection would reset its token every time the
/// settings apply, and a retry-delay change would never reach the worker.
/// </para>
/// <para>
/// A connection is <b>closed</b> as soon as its provider leaves the instance settings, and again when chat turns off — a
/// provider switched off since the last dialog mustn't keep passing the proxy.
/// </para>
/// </remarks>
internal sealed class ProviderConnections : Disposable
{
    /// <summary>
    /// Keyed by provider id with ordinal comparison, so ids differing only in case are separate
    /// entries; each id holds at most one open connection.
    /// </summary>
    private readonly Dictionary<string, OpenConnection> _connections = new(StringComparer.Ordinal);
    private readonly IApiKeySource _keys;
    private readonly IClock _clock;
    private readonly Lazy<GigaChatTrust> _gigaChatTrust;

    /// <summary>Creates a provider-connection set.</summary>
    /// <param name="keys">Resolves each provider's API key. Never <see langword="null"/>.</param>
    /// <param name="clock">Supplies waits and token expiry. Never <see langword="null"/>.</param>
    /// <param name="loadGigaChatRoot">Reads the GigaChat root certificate — only if a GigaChat provider connects. Never <see langword="null"/>.</param>
    public ProviderConnections(
        IApiKeySource keys,
        IClock clock,
        Func<System.Security.Cryptography.X509Certificates.X509Certificate2> loadGigaChatRoot)
    {
        Guard.ThrowIf.Argument.IsNull(keys);
        Guard.ThrowIf.Argument.IsNull(clock);
        Guard.ThrowIf.Argument.IsNull(loadGigaChatRoot);

        _keys = keys;
        _clock = clock;
        // Lazy so the root certificate is read only when a GigaChat provider first connects; a
        // load failure surfaces from the first access to Value.
        _gigaChatTrust = new Lazy<GigaChatTrust>(() => new GigaChatTrust(loadGigaChatRoot()));
    }

    /// <summary>Returns the worker's transport — reusing the provider's open connection when the settings haven't changed.</summary>
    /// <param name="provider">The provider. Never <see langword="null"/>.</param>
    /// <param name="limits">The safety hard-stops (see <see cref="ConnectionSettings.Of"/>). Never <see langword="null"/>.</param>
    /// <returns>The provider's transport — the chat worker's input.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="provider"/> or <paramref name="limits"/> is <see langword="null"/>.</exception>
    /// <exception cref="ModelProviderException">The provider's key or root certificate didn't load.</exception>
    public ProviderConnection Connect(ProviderSettings provider, AnswerLimits limits)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(limits);
        ThrowIfDisposed();

        // Settings are recomputed each call, so a change in the limits alone also counts as a
        // change and forces a rebuild.
        var settings = ConnectionSettings.Of(provider, limits);
        if (_connections.TryGetValue(provider.Id, out var open))
        {
            // Only an equal value keeps the old connection; any differing field closes it before a
            // new one is opened.
            if (open.Settings.Equals(settings))
            {
                return open.Connection;
            }
            // Close before Add: Add throws on an id that is still present, and the old connection
            // must be disposed, not dropped.
            Close(provider.Id);
        }

        // If Connect throws, nothing is added, so the id stays absent and the next call tries
        // again from scratch.
        var connection = ProviderProtocol.For(settings.Api)
            .Connect(settings, new ConnectionContext(_keys, _clock, TrustGigaChat));
        _connections.Add(provider.Id, new OpenConnection(settings, connection));
        return connection;
    }

    /// <summary>Keeps the connections the chat still needs; closes the rest — a moved provider, and every one when chat turns off.</summary>
    /// <param name="settings">The instance settings the chat ran with. Never <see langword="null"/>.</param>
    /// <exception cref="ArgumentNullException"><paramref name="settings"/> is <see langword="null"/>.</exception>
    public void Retain(ChatSettings settings)
    {
        Guard.ThrowIf.Argument.IsNull(settings);
        ThrowIfDisposed();

        var limits = settings.Limits;
        // Iterates a snapshot because Close removes entries, and removing while enumerating the
        // dictionary itself would throw.
        foreach (var (providerId, open) in _connections.ToArray())
        {
            var provider = settings.FindProvider(providerId);
            // A provider that has left the settings, or whose connection settings now differ, is
            // closed; an empty settings list closes every connection.
            var unchanged = provider is not null && ConnectionSettings.Of(provider, limits).Equals(open.Settings);
            if (!unchanged)
            {
                Close(providerId);
            }
        }
    }

    /// <inheritdoc/>
    protected override void FreeManagedResources()
    {
        // Disposes every open connection before clearing, so none is left holding its transport
        // once this set is disposed.
        foreach (var open in _connections.Values)
        {
            open.Connection.Dispose();
        }
        _connections.Clear();

        // Only disposes the trust if it was built; touching Value here would otherwise load the
        // certificate just to dispose it.
        if (_gigaChatTrust.IsValueCreated)
        {
            _gigaChatTrust.Value.Dispose();
        }
    }

    private void Close(string providerId)
    {
        // Removing an id that isn't open does nothing.
        if (_connections.Remove(providerId, out var open))
        {
            open.Connection.Dispose();
        }
    }

    private GigaChatTrust TrustGigaChat()
    {
        try
        {
            // Lazy caches a thrown exception, so once the certificate fails to load every later
            // GigaChat connect rethrows the same failure.
            return _gigaChatTrust.Value;
        }
        catch (Exception ex)
        {
            // Wrapped so callers see the documented ModelProviderException instead of whatever the
            // loader threw.
            throw new ModelProviderException("The GigaChat root certificate did not load: " + ex.Message, ex);
        }
    }

    private sealed record OpenConnection(ConnectionSettings Settings, ProviderConnection Connection);
}
