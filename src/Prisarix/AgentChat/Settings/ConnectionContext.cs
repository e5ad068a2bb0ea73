namespace Prisarix.AgentChat.Settings;

using System;
using Prisarix.AgentChat.Models;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Models.GigaChat;


/// <summary>
/// The application parts of a model client: the keys, the time and whether the trusted certificates
/// are used.
/// </summary>
internal sealed record ConnectionContext
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectionContext"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">A parameter is <see langword="null"/>.</exception>
    public ConnectionContext(IApiKeySource keys, IClock clock, Func<GigaChatTrust> trust)
    {
        Guard.ThrowIf.Argument.IsNull(keys);
        Guard.ThrowIf.Argument.IsNull(clock);
        Guard.ThrowIf.Argument.IsNull(trust);

        this.Keys = keys;
        this.Clock = clock;
        // The trust is kept as a function and called for each request, so a change of the rule
        // applies without making the client again.
        this.Trust = trust;
    }

    /// <summary>
    /// Gets the source of the API keys of the APIs that need a key.
    /// </summary>
    public IApiKeySource Keys { get; }

    /// <summary>
    /// Gets the clock of the APIs that use it.
    /// </summary>
    public IClock Clock { get; }

    /// <summary>
    /// Gets the rule in force when the client makes a request.
    /// </summary>
    public Func<GigaChatTrust> Trust { get; }
}
