using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json.Serialization;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// Represents the settings of one model of a provider: its size limits, its effort levels and what
/// it accepts.
/// </summary>
internal sealed record ModelSettings
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ModelSettings"/> record.
    /// </summary>
    /// <param name="id">The model identifier, as the provider knows it.</param>
    /// <param name="contextWindow">The number of tokens the model reads at most.</param>
    /// <param name="maxOutputTokens">The number of tokens the model writes at most in one reply.</param>
    /// <param name="efforts">The effort levels the model offers, or an empty array when it has none.</param>
    /// <param name="effort">The starting effort level, or <c>null</c> for none.</param>
    /// <param name="serverFallback"><c>true</c> if the server may answer with another model when this one is busy.</param>
    /// <param name="images"><c>true</c> if the model reads images.</param>
    /// <exception cref="ArgumentNullException"><paramref name="id"/> is <c>null</c>.</exception>
    /// <exception cref="ArgumentException">
    /// <paramref name="id"/> is empty, a count is not positive, or <paramref name="effort"/> is not one of the levels.
    /// </exception>
    public ModelSettings(
        string id,
        int contextWindow,
        int maxOutputTokens,
        ImmutableArray<string> efforts = default,
        string? effort = null,
        bool serverFallback = false,
        bool images = false)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        Guard.ThrowIf.Argument.NegativeOrZero(contextWindow, nameof(contextWindow));
        Guard.ThrowIf.Argument.NegativeOrZero(maxOutputTokens, nameof(maxOutputTokens));

        if (id.Length == 0)
        {
            throw new ArgumentException("The model identifier must not be empty.", nameof(id));
        }

        efforts = efforts.IsDefault ? ImmutableArray<string>.Empty : efforts;

        // The starting effort must be one of the offered levels, so FindEffort can always fall back to it.
        if (effort is not null && !efforts.Contains(effort, StringComparer.Ordinal))
        {
            throw new ArgumentException($"The effort '{effort}' of model '{id}' is not one of its levels.", nameof(effort));
        }

        Id = id;
        ContextWindow = contextWindow;
        MaxOutputTokens = maxOutputTokens;
        Efforts = efforts;
        Effort = effort;
        ServerFallback = serverFallback;
        Images = images;
    }

    /// <summary>Gets the model identifier, as the provider knows it.</summary>
    public string Id { get; }

    /// <summary>Gets the number of tokens the model reads at most.</summary>
    public int ContextWindow { get; }

    /// <summary>Gets the number of tokens the model writes at most in one reply.</summary>
    public int MaxOutputTokens { get; }

    /// <summary>Gets the effort levels the model offers; empty when it has none.</summary>
    public ImmutableArray<string> Efforts { get; }

    /// <summary>Gets the starting effort level, or <c>null</c> for none.</summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Effort { get; }

    /// <summary>Gets a value indicating whether the server may answer with another model when this one is busy.</summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool ServerFallback { get; }

    /// <summary>Gets a value indicating whether the model reads images.</summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool Images { get; }

    /// <summary>
    /// Compares the effort levels by their items, as <see cref="ImmutableArray{T}"/> equality compares only references.
    /// </summary>
    public bool Equals(ModelSettings? other)
        => other is not null
           && string.Equals(Id, other.Id, StringComparison.Ordinal)
           && ContextWindow == other.ContextWindow
           && MaxOutputTokens == other.MaxOutputTokens
           && Efforts.SequenceEqual(other.Efforts, StringComparer.Ordinal)
           && string.Equals(Effort, other.Effort, StringComparison.Ordinal)
           && ServerFallback == other.ServerFallback
           && Images == other.Images;

    /// <inheritdoc/>
    public override int GetHashCode()
        => HashCode.Combine(Id, ContextWindow, MaxOutputTokens, Efforts.Length, Effort, ServerFallback, Images);
}
