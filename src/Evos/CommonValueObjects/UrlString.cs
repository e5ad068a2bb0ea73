using System;

namespace Evos.CommonValueObjects;

/// <summary>
/// The text of an absolute web address (http or https).
/// </summary>
public sealed class UrlString : IEquatable<UrlString>
{
    private UrlString(string value) => Value = value;

    /// <summary> The address. </summary>
    public string Value { get; }

    /// <summary>
    /// Makes the address of <paramref name="text"/>; false when it is empty or not an absolute http or https address.
    /// </summary>
    public static bool TryCreate(string? text, out UrlString urlString)
    {
        urlString = null!;
        if (string.IsNullOrWhiteSpace(text))
        {
            return false;
        }
        string trimmed = text!.Trim();
        if (!Uri.TryCreate(trimmed, UriKind.Absolute, out Uri? uri)
            || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
        {
            return false;
        }
        urlString = new UrlString(trimmed);
        return true;
    }

    /// <inheritdoc/>
    public bool Equals(UrlString? other) => other is not null && string.Equals(Value, other.Value, StringComparison.Ordinal);

    /// <inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as UrlString);

    /// <inheritdoc/>
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Value);

    /// <inheritdoc/>
    public override string ToString() => Value;
}
