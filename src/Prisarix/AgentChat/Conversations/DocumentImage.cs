using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;

namespace Prisarix.AgentChat.Conversations;

/// <summary>An image of an attachment, together with its place in the document's sequence.</summary>
internal sealed record DocumentImage
{
    /// <summary>Initializes the image; the number must be positive and the data not empty.</summary>
    public DocumentImage(int number, ImmutableArray<byte> data)
    {
        // Numbers start at 1; zero and negative numbers are rejected.
        Guard.ThrowIf.Argument.NegativeOrZero(number);
        // A default array is rejected separately from an empty one, which would otherwise throw on
        // use.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!data.IsDefault, nameof(data));
        if (data.IsEmpty)
        {
            throw new ArgumentException("The image data must not be empty.", nameof(data));
        }

        Number = number;
        Data = data;
    }

    /// <summary>The 1-based place in the document's sequence.</summary>
    public int Number { get; }

    /// <summary>The PNG image data.</summary>
    public ImmutableArray<byte> Data { get; }

    /// <inheritdoc />
    public bool Equals(DocumentImage? other)
        => other is not null && Number == other.Number && Data.SequenceEqual(other.Data);

    /// <inheritdoc />
    public override int GetHashCode() => HashCode.Combine(Number, Data.Length);

    internal void WriteTo(Utf8JsonWriter writer)
    {
        Guard.ThrowIf.Argument.IsNull(writer);

        writer.WriteStartObject();
        writer.WriteNumber("number", Number);
        // Stored as Base64 inside the JSON line, so the journal stays one text line per entry.
        writer.WriteBase64String("data", Data.AsSpan());
        writer.WriteEndObject();
    }

    internal static DocumentImage ReadFrom(JsonElement element)
        => new(element.GetProperty("number").GetInt32(),
               ImmutableArray.Create(element.GetProperty("data").GetBytesFromBase64()));
}
