using System;
using Prisarix.AgentChat.Conversations;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Models.Claude;

/// <summary>Everything the Anthropic Messages API needs from one model, resolved before a client is made.</summary>
internal sealed record ClaudeModelOptions
{
    /// <summary>Creates the options for one model.</summary>
    /// <param name="model">The model, with the provider part in its reference.</param>
    /// <param name="modelPrefix">Prepended to the name before it goes into a request.</param>
    /// <param name="maxOutputTokens">The per-request reply length cap.</param>
    /// <param name="effort">The reasoning effort keyword, or <c>null</c>.</param>
    /// <param name="serverFallback">Whether a fallback model may be allowed.</param>
    public ClaudeModelOptions(ModelId model, string? modelPrefix, int maxOutputTokens, string? effort, bool serverFallback)
    {
        ThrowIf.Argument.IsNull(model);
        // Zero or negative caps are rejected here, so MaxOutputTokens is always at least 1.
        ThrowIf.Argument.NegativeOrZero(maxOutputTokens);

        Model = model;
        ModelPrefix = modelPrefix;
        MaxOutputTokens = maxOutputTokens;
        Effort = effort;
        ServerFallback = serverFallback;
    }

    /// <summary>Gets the model, with the provider part in its reference.</summary>
    public ModelId Model { get; }

    /// <summary>Gets the model name written into the request, with any provider prefix.</summary>
    public string RequestModel => ModelPrefix + Model.Model;

    /// <summary>Gets the per-request reply length cap.</summary>
    public int MaxOutputTokens { get; }

    /// <summary>Gets the reasoning effort keyword, or <c>null</c> when none is sent.</summary>
    public string? Effort { get; }

    /// <summary>Gets whether a fallback model may be allowed for this request.</summary>
    public bool ServerFallback { get; }

    private string? ModelPrefix { get; }

    /// <summary>Turns the model a reply came from into a <see cref="ModelId"/>, with any provider prefix taken off.</summary>
    /// <param name="model">The model name on a reply or in a stream.</param>
    /// <returns>The model reference, with the provider part filled in.</returns>
    public ModelId ReplyModel(string model)
    {
        ThrowIf.Argument.IsNull(model);
        // The prefix is stripped only when it matches ordinally and something follows it. With
        // prefix "p." the reply model "p.x" becomes "x", while "p." alone stays as it is, so the
        // name is never left empty.
        string name = ModelPrefix is not null
            && model.Length > ModelPrefix.Length
            && model.StartsWith(ModelPrefix, StringComparison.Ordinal)
                ? model[ModelPrefix.Length..]
                : model;
        // The provider always comes from the configured model, never from the reply text.
        return new ModelId(Model.Provider, name);
    }
}
