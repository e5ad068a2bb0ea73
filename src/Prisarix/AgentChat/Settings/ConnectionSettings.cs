namespace Prisarix.AgentChat.Settings;

using System;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Models;


/// <summary>
/// The connection settings of a provider.
/// They do not depend on the particular question or the particular model the service is asked about,
/// so the model clients do not see the settings in general.
/// </summary>
internal sealed record ConnectionSettings
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectionSettings"/> class with
    /// <paramref name="providerId"/>, <paramref name="api"/>, <paramref name="baseAddress"/>,
    /// <paramref name="authAddress"/>, <paramref name="signInPause"/> and <paramref name="signInRetries"/>.
    /// </summary>
    private ConnectionSettings(
        string providerId,
        ProviderApi api,
        Uri baseAddress,
        Uri? authAddress,
        TimeSpan signInPause,
        int signInRetries)
    {
        this.ProviderId = providerId;
        this.Api = api;
        this.BaseAddress = baseAddress;
        this.AuthAddress = authAddress;
        this.SignInPause = signInPause;
        this.SignInRetries = signInRetries;
    }

    /// <summary>
    /// Gets the provider the settings are made for.
    /// </summary>
    public string ProviderId { get; }

    /// <summary>
    /// Gets the API the provider speaks.
    /// </summary>
    public ProviderApi Api { get; }

    /// <summary>
    /// Gets the service address.
    /// </summary>
    public Uri BaseAddress { get; }

    /// <summary>
    /// Gets the address of its sign-in service, or <see langword="null"/> when the API signs in at
    /// the service address.
    /// </summary>
    public Uri? AuthAddress { get; }

    /// <summary>
    /// Gets the pause before waiting for an activation after the sign-in gave no key.
    /// </summary>
    public TimeSpan SignInPause { get; }

    /// <summary>
    /// Gets the number of the sign-in waits.
    /// </summary>
    public int SignInRetries { get; }

    /// <summary>
    /// Gets the settings made for <paramref name="provider"/> with the pause and the number of the
    /// sign-in waits of <paramref name="limits"/>.
    /// </summary>
    /// <exception cref="ArgumentNullException">A parameter is <see langword="null"/>.</exception>
    public static ConnectionSettings Of(ProviderSettings provider, AnswerLimits limits)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(limits);

        // The sign-in pause and retries come from the limits and not from the provider, so they
        // are the same for every provider.
        return new(provider.Id, provider.Api, provider.BaseAddress, provider.AuthAddress, limits.SignInPause, limits.SignInRetries);
    }
}
