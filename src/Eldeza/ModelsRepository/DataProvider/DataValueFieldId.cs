using System;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The identifier of a data value field (a property) of a family facade in the models repository.
/// </summary>
public sealed class DataValueFieldId : IEquatable<DataValueFieldId>
{
    public DataValueFieldId(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentException("The field identifier must not be empty.", nameof(value));
        }

        Value = value;
    }

    /// <summary> The identifier's value. </summary>
    public string Value { get; }

    public bool Equals(DataValueFieldId? other) => other is not null && string.Equals(Value, other.Value, StringComparison.Ordinal);

    public override bool Equals(object? obj) => Equals(obj as DataValueFieldId);

    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Value);

    public override string ToString() => Value;
}
