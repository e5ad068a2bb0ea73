using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// A text of the settings file in several languages. In the file it is either a plain string, the
/// same in every language, or an object of language names (<c>"en"</c>, <c>"ru-RU"</c>) to texts.
/// </summary>
[JsonConverter(typeof(LocalizedTextConverter))]
internal sealed record LocalizedText
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LocalizedText"/> record.
    /// </summary>
    /// <param name="texts">The texts by language name; the first is the one used when no language matches.</param>
    /// <exception cref="ArgumentException"><paramref name="texts"/> is empty or holds a null text.</exception>
    public LocalizedText(ImmutableArray<KeyValuePair<string, string>> texts)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!texts.IsDefault, nameof(texts));

        if (texts.IsEmpty || texts.Any(text => text.Key is null || text.Value is null))
        {
            throw new ArgumentException("A localized text needs at least one language and no null texts.", nameof(texts));
        }

        Texts = texts;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LocalizedText"/> record with one text for every language.
    /// </summary>
    /// <param name="text">The text.</param>
    public LocalizedText(string text)
        : this(ImmutableArray.Create(new KeyValuePair<string, string>("", Guard.ThrowIf.Argument.IsNull(text))))
    {
    }

    /// <summary>Gets the texts by language name, in the order of the file.</summary>
    public ImmutableArray<KeyValuePair<string, string>> Texts { get; }

    /// <summary>
    /// Gets the text for the culture: the one of its exact name, else of a parent culture
    /// (<c>ru</c> for <c>ru-RU</c>), else the first text.
    /// </summary>
    /// <param name="culture">The culture the text is shown in.</param>
    /// <returns>The text.</returns>
    public string For(CultureInfo culture)
    {
        Guard.ThrowIf.Argument.IsNull(culture);

        for (var current = culture; !string.IsNullOrEmpty(current.Name); current = current.Parent)
        {
            foreach (var text in Texts)
            {
                if (string.Equals(text.Key, current.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return text.Value;
                }
            }
        }

        return Texts[0].Value;
    }

    /// <inheritdoc/>
    public bool Equals(LocalizedText? other)
        => other is not null && Texts.SequenceEqual(other.Texts);

    /// <inheritdoc/>
    public override int GetHashCode() => Texts.Length;

    /// <summary>Reads and writes a <see cref="LocalizedText"/> as a string or an object of languages.</summary>
    private sealed class LocalizedTextConverter : JsonConverter<LocalizedText>
    {
        public override LocalizedText Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.String)
            {
                return new LocalizedText(reader.GetString()!);
            }

            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("A localized text must be a string or an object of languages.");
            }

            var texts = ImmutableArray.CreateBuilder<KeyValuePair<string, string>>();
            while (reader.Read() && reader.TokenType != JsonTokenType.EndObject)
            {
                var language = reader.GetString()!;
                reader.Read();
                if (reader.TokenType != JsonTokenType.String)
                {
                    throw new JsonException($"The text of language '{language}' must be a string.");
                }

                texts.Add(new KeyValuePair<string, string>(language, reader.GetString()!));
            }

            return new LocalizedText(texts.ToImmutable());
        }

        public override void Write(Utf8JsonWriter writer, LocalizedText value, JsonSerializerOptions options)
        {
            // A text with one language-neutral entry came from a plain string and goes back as one.
            if (value.Texts.Length == 1 && value.Texts[0].Key.Length == 0)
            {
                writer.WriteStringValue(value.Texts[0].Value);
                return;
            }

            writer.WriteStartObject();
            foreach (var text in value.Texts)
            {
                writer.WriteString(text.Key, text.Value);
            }

            writer.WriteEndObject();
        }
    }
}
