using System;
using System.Text.Json.Serialization;

namespace Prisarix.AgentChat.Settings;

/// <summary>A setting a provider cannot work without — one the user hasn't set yet.</summary>
/// <remarks>Holds no value: a secret lives in Data Protection, a choice in the options file. It just tells the chat dialog <em>which</em> the user still has to look at.</remarks>
internal sealed record ProviderField
{
    /// <summary>Asks for a setting the user has to choose.</summary>
    /// <param name="id">A stable, unique id — for a link's target. Never <see langword="null"/>.</param>
    /// <param name="label">What it is. Never <see langword="null"/>.</param>
    /// <param name="hint">What to do about it — where to find it, or where to set it. Optional.</param>
    /// <exception cref="ArgumentNullException"><paramref name="id"/> or <paramref name="label"/> is <see langword="null"/>.</exception>
    /// <exception cref="ArgumentException"><paramref name="id"/> isn't lowercase ASCII letters, digits, dashes or underscores.</exception>
    public ProviderField(string id, LocalizedText label, LocalizedText? hint)
    {
        // Null checks come before the pattern check so a null id reports ArgumentNullException
        // rather than ArgumentException.
        Guard.ThrowIf.Argument.IsNull(id);
        Guard.ThrowIf.Argument.IsNull(label);

        // Uses the same rule as provider ids: lowercase ASCII letters, digits, dashes and
        // underscores, at least one character.
        if (!ProviderSettings.IsValidId(id))
        {
            throw new ArgumentException($"Field id '{id}' must match ^[a-z0-9_-]+$.", nameof(id));
        }

        Id = id;
        Label = label;
        Hint = hint;
    }

    /// <summary>A stable, unique id — the link target it points back at. Never <see langword="null"/>.</summary>
    public string Id { get; }

    /// <summary>What it is, localized in the note. Never <see langword="null"/>.</summary>
    public LocalizedText Label { get; }

    /// <summary>What to do about it. <see langword="null"/> when there is nothing to explain.</summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public LocalizedText? Hint { get; }
}
