/*
 * Represents a named text attachment with any images taken from it, and tracks how many characters
 * of its text were left out. CutTo shortens the text and moves the removed length into
 * OmittedLength. WriteTo and ReadFrom round-trip the whole value through JSON, leaving out image
 * arrays that are empty.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;

namespace Prisarix.AgentChat.Conversations;

using Guard;
using Json;

internal sealed record Attachment : System.IEquatable<Attachment>
{
	/// <summary>
	/// Both image arrays start empty, and their init setters reject default arrays. Equals, IsEmpty
	/// and SequenceEqual can therefore use them without first checking for a default array.
	/// </summary>
	private readonly ImmutableArray<ChatImage> _images = ImmutableArray<ChatImage>.Empty;
	private readonly ImmutableArray<DocumentImage> _documentImages = ImmutableArray<DocumentImage>.Empty;

	public Attachment(string name, string text, int omittedLength)
	{
		ThrowIf.Argument.IsNull(name);
		ThrowIf.Argument.IsNull(text);
		ThrowIf.Argument.OutOfRange(omittedLength, 0, int.MaxValue);

		Name = name;
		Text = text;
		OmittedLength = omittedLength;
	}

	public string Name { get; }

	public string Text { get; }

	public int OmittedLength { get; }

	public ImmutableArray<ChatImage> Images
	{
		get => _images;

		init
		{
			ThrowIf.Argument.IsStructNotInitialized(!value.IsDefault, nameof(value));
			_images = value;
		}
	}

	internal ImmutableArray<DocumentImage> DocumentImages
	{
		get => _documentImages;

		init
		{
			ThrowIf.Argument.IsStructNotInitialized(!value.IsDefault, nameof(value));
			_documentImages = value;
		}
	}

	public bool Equals(Attachment? other) =>
		other is not null
		&& string.Equals(Name, other.Name, StringComparison.Ordinal)
		&& string.Equals(Text, other.Text, StringComparison.Ordinal)
		&& OmittedLength == other.OmittedLength
		&& Images.SequenceEqual(other.Images)
		&& DocumentImages.SequenceEqual(other.DocumentImages);

	public override int GetHashCode() => HashCode.Combine(Name, Text, OmittedLength, Images.Length, DocumentImages.Length);

	internal Attachment CutTo(int length)
	{
		ThrowIf.Argument.OutOfRange(length, 0, int.MaxValue);

		if (Text.Length <= length)
		{
			return this;
		}

		// Avoids splitting a surrogate pair: if the last kept char is a high surrogate, it is
		// dropped too. For example, Text length 10, OmittedLength 3 and length 6 with Text[5] a
		// high surrogate give cutLength 5 and omittedLength 3 + 10 - 5 = 8.
		int cutLength = length > 0 && char.IsHighSurrogate(Text[length - 1]) ? length - 1 : length;
		// Summing in long and capping at int.MaxValue keeps the count from overflowing.
		int omittedLength = (int)Math.Min(int.MaxValue, (long)OmittedLength + Text.Length - cutLength);
		return new Attachment(Name, Text[..cutLength], omittedLength) { Images = Images, DocumentImages = DocumentImages };
	}

	internal void WriteTo(Utf8JsonWriter writer)
	{
		ThrowIf.Argument.IsNull(writer, nameof(writer));

		writer.WriteStartObject();
		writer.WriteString("name", Name);
		writer.WriteString("text", Text);
		writer.WriteNumber("omitted", OmittedLength);
		if (!Images.IsEmpty)
		{
			writer.WriteStartArray("images");
			foreach (ChatImage image in Images)
			{
				image.WriteTo(writer);
			}

			writer.WriteEndArray();
		}

		if (!DocumentImages.IsEmpty)
		{
			writer.WriteStartArray("documentImages");
			foreach (DocumentImage image in DocumentImages)
			{
				image.WriteTo(writer);
			}

			writer.WriteEndArray();
		}

		writer.WriteEndObject();
	}

	/// <summary>
	/// Missing image arrays read back as empty, which matches WriteTo skipping empty ones.
	/// </summary>
	internal static Attachment ReadFrom(JsonElement element) => new(element.GetRequiredString("name"), element.GetRequiredString("text"), element.GetProperty("omitted").GetInt32())
	{
		Images = element.TryGetProperty("images", out JsonElement images) ? images.EnumerateArray().Select(ChatImage.ReadFrom).ToImmutableArray() : ImmutableArray<ChatImage>.Empty,
		DocumentImages = element.TryGetProperty("documentImages", out JsonElement documentImages) ? documentImages.EnumerateArray().Select(DocumentImage.ReadFrom).ToImmutableArray() : ImmutableArray<DocumentImage>.Empty
	};
}
