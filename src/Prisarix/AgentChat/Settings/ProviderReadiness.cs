using System.Collections.Immutable;

namespace Prisarix.AgentChat.Settings;

/// <summary>Whether a provider can take a request right now — and, when it can't, what has to happen first.</summary>
/// <remarks>
/// Which <em>settings</em> a provider is missing is <see cref="ChatSettings.FindMissingFields"/>' answer; this adds the key,
/// which lives in Data Protection and so isn't in <see cref="ProviderSettings"/>. Two readers of one concept both ask for it —
/// the chat dialog's note and the worker — so it is one: each holds its own preconditions, and a service told a key arrived
/// after <c>IsReady</c> was read must be able to re-read it rather than trust a check made before the dialog opened.
/// </remarks>
internal sealed record ProviderReadiness
{
    private ProviderReadiness(bool needsKey, ImmutableArray<ProviderField> missingFields)
    {
        NeedsKey = needsKey;
        MissingFields = missingFields;
    }

    /// <summary>Whether the provider needs a key the user hasn't stored yet — see <see cref="ProviderSettings.KeyRequired"/>.</summary>
    public bool NeedsKey { get; }

    /// <summary>Every setting the provider is missing. Never <see langword="null"/>; empty once there is nothing left to do.</summary>
    public ImmutableArray<ProviderField> MissingFields { get; }

    /// <summary>Whether the chat dialog carries nothing waiting on the user, and the provider gets every setting it needs.</summary>
    public bool IsReady => !NeedsKey && MissingFields.IsEmpty;

    /// <summary>Reads a provider's readiness against the settings the process is running with, and its keys.</summary>
    /// <param name="provider">The provider to read; need not be one of <paramref name="settings"/>. Never <see langword="null"/>.</param>
    /// <param name="settings">The settings to check it against. Never <see langword="null"/>.</param>
    /// <param name="keys">The stored keys. Never <see langword="null"/>.</param>
    /// <exception cref="ArgumentNullException">An argument is <see langword="null"/>.</exception>
    public static ProviderReadiness Of(ProviderSettings provider, ChatSettings settings, DpapiKeyStore keys)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(settings);
        Guard.ThrowIf.Argument.IsNull(keys);

        // A provider's own KeyRequired overrides the protocol's default; a stored key clears the
        // need whichever way it was decided. E.g. OpenAiChat with KeyRequired unset needs no key.
        var needsKey = (provider.KeyRequired ?? ProviderProtocol.For(provider.Api).RequiresKey) && !keys.HasKey(provider.Id);

        // The missing fields come from the settings passed in, which need not contain this
        // provider; the key is checked apart, as it isn't kept in the settings.
        return new ProviderReadiness(needsKey, settings.FindMissingFields(provider));
    }
}
