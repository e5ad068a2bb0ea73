using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Security.Cryptography;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// Numbers the usable pictures of one document, under one size budget shared by all of them
/// </summary>
internal sealed class DocumentImageCollector
{
    /// <summary>
    /// Creates a collector
    /// </summary>
    /// <param name="texts">The markers and the unusable text</param>
    /// <param name="maxBytes">The total byte size limit of the pictures</param>
    /// <param name="maxPixels">The per-picture pixel limit</param>
    public DocumentImageCollector(AttachedImageTexts texts, long maxBytes, long maxPixels)
    {
        Guard.ThrowIf.Argument.IsNull(texts);
        _texts = texts;
        _maxBytes = maxBytes;
        _maxPixels = maxPixels;
    }

    /// <summary>
    /// The usable pictures in the order of their numbers
    /// </summary>
    public ImmutableArray<DocumentImage> Images => _images.ToImmutable();

    /// <summary>
    /// The bytes left under the budget
    /// </summary>
    public long RemainingBytes => _maxBytes - _acceptedBytes;

    /// <summary>
    /// Marks a picture, or returns an empty text if the same picture was already marked in this document
    /// </summary>
    public string Mark(ReadOnlySpan<byte> data)
    {
        // A picture whose bytes hash the same as an earlier one leaves no second mark, so a
        // repeated picture costs no budget and keeps one number.
        if (!_seen.Add(Convert.ToHexString(SHA256.HashData(data))))
        {
            return "";
        }
        long? pixels = ImageSignature.PixelsOf(data);
        // A picture is refused when its header gives no size, it has too many pixels, or it would
        // push the total past the budget; a refused picture takes no number and no budget.
        if (!pixels.HasValue || pixels.GetValueOrDefault() > _maxPixels || _acceptedBytes + data.Length > _maxBytes)
        {
            return _texts.Unsupported;
        }
        _acceptedBytes += data.Length;
        // Numbers start at 1 and follow the order of acceptance, so the first accepted picture is
        // number 1 even after refused ones.
        _images.Add(new DocumentImage(_images.Count + 1, ImmutableArray.Create(data.ToArray())));
        return TextTemplate.Fill(_texts.Mark, "number", _images.Count.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Marks a picture with the text of a picture that cannot be used
    /// </summary>
    public string MarkUnsupported() => _texts.Unsupported;

    private readonly AttachedImageTexts _texts;
    private readonly long _maxBytes;
    private readonly long _maxPixels;
    private long _acceptedBytes;
    private readonly HashSet<string> _seen = new(StringComparer.Ordinal);
    private readonly ImmutableArray<DocumentImage>.Builder _images = ImmutableArray.CreateBuilder<DocumentImage>();
}
