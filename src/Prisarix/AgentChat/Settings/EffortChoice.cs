using System;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// The effort level the user chose for one model of a provider.
/// </summary>
internal sealed record EffortChoice
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EffortChoice"/> record.
    /// </summary>
    /// <param name="provider">The identifier of the provider.</param>
    /// <param name="model">The identifier of the model.</param>
    /// <param name="effort">The effort level chosen.</param>
    /// <exception cref="ArgumentNullException">An argument is <c>null</c>.</exception>
    public EffortChoice(string provider, string model, string effort)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(effort);

        Provider = provider;
        Model = model;
        Effort = effort;
    }

    /// <summary>Gets the identifier of the provider.</summary>
    public string Provider { get; }

    /// <summary>Gets the identifier of the model.</summary>
    public string Model { get; }

    /// <summary>Gets the effort level chosen.</summary>
    public string Effort { get; }
}
