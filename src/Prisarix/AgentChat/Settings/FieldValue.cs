using System;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// The value the user gave to one <see cref="ProviderField"/> of a provider.
/// </summary>
internal sealed record FieldValue
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FieldValue"/> record.
    /// </summary>
    /// <param name="provider">The identifier of the provider.</param>
    /// <param name="field">The identifier of the field.</param>
    /// <param name="value">The value entered.</param>
    /// <exception cref="ArgumentNullException">An argument is <c>null</c>.</exception>
    public FieldValue(string provider, string field, string value)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(field);
        Guard.ThrowIf.Argument.IsNull(value);

        Provider = provider;
        Field = field;
        Value = value;
    }

    /// <summary>Gets the identifier of the provider.</summary>
    public string Provider { get; }

    /// <summary>Gets the identifier of the field.</summary>
    public string Field { get; }

    /// <summary>Gets the value entered.</summary>
    public string Value { get; }
}
