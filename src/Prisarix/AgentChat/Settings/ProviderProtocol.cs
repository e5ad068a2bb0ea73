using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Prisarix.AgentChat.Models.Claude;
using Prisarix.AgentChat.Models.GigaChat;
using Prisarix.AgentChat.Models.OpenAi;
using Prisarix.AgentChat.Models;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// How chat reaches one <see cref="ProviderApi"/>: its wire transport, whether it needs a key, and its shipped defaults.
/// </summary>
/// <remarks>
/// Every protocol service asks every other one <em>something</em> — key or no key, the <c>https</c>-only proxy, the GigaChat
/// sign-in, how many images one request carries, the proxy's answer limits. Spelled out in each of them, adding an API is
/// finding every <c>switch</c> it missed. This type is the asking: one place that knows what each API needs, and one value
/// every service carries. Adding one is adding one here.
/// </remarks>
internal abstract class ProviderProtocol
{
    /// <summary>
    /// Private constructor: only the nested protocols below can exist, so All lists every one.
    /// </summary>
    private ProviderProtocol(ProviderApi api, bool requiresKey)
    {
        Api = api;
        RequiresKey = requiresKey;
    }

    /// <summary>The settings API this protocol serves. Never <see cref="ProviderApi.None"/>.</summary>
    public ProviderApi Api { get; }

    /// <summary>See <see cref="ProviderSettings.KeyRequired"/> — the wire's mandatory key, not what a provider may default to.</summary>
    public bool RequiresKey { get; }

    /// <summary>Every protocol, each once.</summary>
    public static ImmutableArray<ProviderProtocol> All { get; } = ImmutableArray.Create<ProviderProtocol>(
        new AnthropicProtocol(),
        new OpenAiProtocol(),
        new GigaChatProtocol());

    /// <summary>Returns the protocol that serves <paramref name="api"/>.</summary>
    /// <param name="api">The API asked for. Never <see cref="ProviderApi.None"/>.</param>
    /// <returns>The API's protocol.</returns>
    /// <exception cref="InvalidEnumArgumentException"><paramref name="api"/> has no protocol.</exception>
    public static ProviderProtocol For(ProviderApi api)
    {
        // Linear search over three entries; an API with no protocol, ProviderApi.None included,
        // throws rather than returning null.
        return All.FirstOrDefault(protocol => protocol.Api == api)
            ?? throw new InvalidEnumArgumentException(nameof(api), (int)api, typeof(ProviderApi));
    }

    /// <summary>
    /// Opens the provider's connection — proxied, key and retry wiring done. Closed by whoever holds it; default it where no
    /// provider is connected.
    /// </summary>
    /// <param name="settings">The provider's transport settings. The answer limits are the proxy's refusals. Never <see langword="null"/>.</param>
    /// <param name="context">Supplies the key, waits, and GigaChat's certificates — on first use. Never <see langword="null"/>.</param>
    /// <returns>The connection the worker sends through.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="settings"/> or <paramref name="context"/> is <see langword="null"/>.</exception>
    /// <exception cref="ModelProviderException">The key or the root certificate is missing.</exception>
    public abstract ProviderConnection Connect(ConnectionSettings settings, ConnectionContext context);

    /// <summary>Fills <paramref name="provider"/>'s gaps from the API's shipped default — what a fresh install starts from.</summary>
    /// <remarks>An id reused under a different API doesn't borrow that one.</remarks>
    /// <param name="provider">The settings. Never <see langword="null"/>.</param>
    /// <param name="shipped">The shipped defaults. Never <see langword="null"/>.</param>
    /// <returns><paramref name="provider"/>, its gaps filled where the shipped default has some.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="provider"/> or <paramref name="shipped"/> is <see langword="null"/>.</exception>
    public virtual ProviderSettings FillFromShipped(ProviderSettings provider, ChatSettings shipped)
    {
        // The base fills nothing; only a protocol that overrides this borrows from the shipped
        // defaults.
        Guard.ThrowIf.Argument.IsNull(provider);
        return provider;
    }

    private sealed class AnthropicProtocol : ProviderProtocol
    {
        public AnthropicProtocol()
            : base(ProviderApi.AnthropicMessages, requiresKey: true)
        {
        }

        public override ProviderConnection Connect(ConnectionSettings settings, ConnectionContext context)
        {
            Guard.ThrowIf.Argument.IsNull(settings);
            Guard.ThrowIf.Argument.IsNull(context);

            // Takes only the base address and the key source; the wider connection settings aren't
            // passed to this connection.
            return new ClaudeConnection(settings.BaseAddress, context.Keys);
        }
    }

    private sealed class OpenAiProtocol : ProviderProtocol
    {
        public OpenAiProtocol()
            : base(ProviderApi.OpenAiChat, requiresKey: false)
        {
        }

        // OpenAI itself needs a key; a server of this API on the local machine doesn't, and a connection with no key still sends.
        public override ProviderConnection Connect(ConnectionSettings settings, ConnectionContext context)
        {
            Guard.ThrowIf.Argument.IsNull(settings);
            Guard.ThrowIf.Argument.IsNull(context);

            return new OpenAiConnection(settings.BaseAddress, context.Keys);
        }
    }

    private sealed class GigaChatProtocol : ProviderProtocol
    {
        public GigaChatProtocol()
            : base(ProviderApi.GigaChat, requiresKey: true)
        {
        }

        public override ProviderConnection Connect(ConnectionSettings settings, ConnectionContext context)
        {
            Guard.ThrowIf.Argument.IsNull(settings);
            Guard.ThrowIf.Argument.IsNull(context);

            // Read before the address check, so a failed certificate load is reported even when
            // the sign-in address is also missing.
            var trust = context.Trust.Invoke();
            // GigaChat signs in at a separate address; without one it can't connect, so it throws
            // instead of sending.
            if (settings.AuthAddress is not { } authAddress)
            {
                throw new ModelProviderException($"Provider '{settings.ProviderId}' has no sign-in address.");
            }

            return new GigaChatConnection(
                trust.Handler,
                settings.BaseAddress,
                authAddress,
                settings.ProviderId,
                context.Keys,
                context.Clock,
                settings.SignInPause,
                settings.SignInRetries);
        }

        public override ProviderSettings FillFromShipped(ProviderSettings provider, ChatSettings shipped)
        {
            Guard.ThrowIf.Argument.IsNull(provider);
            Guard.ThrowIf.Argument.IsNull(shipped);

            // Matches on API, not id, and takes the first shipped provider of that API; with none
            // shipped, the settings come back unchanged.
            var match = shipped.Providers.FirstOrDefault(other => other.Api == Api);
            if (match is null)
            {
                return provider;
            }

            // Fills only the gaps: a value the user already set is never replaced by the shipped
            // one.
            return provider with
            {
                AuthAddress = provider.AuthAddress ?? match.AuthAddress,
                MaxRequestImages = provider.MaxRequestImages ?? match.MaxRequestImages,
            };
        }
    }
}
