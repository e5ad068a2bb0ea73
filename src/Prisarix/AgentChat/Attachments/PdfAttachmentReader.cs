using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Products;
using Prisarix.Common.Guard;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.DocumentLayoutAnalysis;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using UglyToad.PdfPig.Exceptions;

namespace Prisarix.AgentChat.Attachments;

/// <summary>Reads embedded text and images from a PDF document.</summary>
internal sealed class PdfAttachmentReader : IDocumentReader
{
    private readonly AttachedImageTexts _texts;
    private readonly long _maxImageBytes;
    private readonly long _maxImagePixels;
    private readonly int _maxCharacters;

    /// <summary>Creates the reader.</summary>
    /// <param name="texts">The notifications about attached images that serve as placeholders for undecodable images.</param>
    /// <param name="maxImageBytes">The maximum total size of the images in bytes.</param>
    /// <param name="maxImagePixels">The maximum number of pixels in a single image.</param>
    /// <param name="maxCharacters">The maximum number of characters.</param>
    public PdfAttachmentReader(AttachedImageTexts texts, long maxImageBytes, long maxImagePixels, int maxCharacters)
    {
        ThrowIf.Argument.IsNull(texts);

        _texts = texts;
        _maxImageBytes = maxImageBytes;
        _maxImagePixels = maxImagePixels;
        _maxCharacters = maxCharacters;
    }

    /// <inheritdoc />
    public ImmutableArray<string> Extensions { get; } = ImmutableArray.Create(".pdf");

    public Task<DocumentContent> ReadAsync(Stream content, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(content);

        using (PdfDocument document = Open(content))
        {
            // The image byte budget spans the whole document, not a single page.
            DocumentImageCollector images = new DocumentImageCollector(_texts, _maxImageBytes, _maxImagePixels);
            TextLimit text = new TextLimit(_maxCharacters);
            // The separator is set only after the first nonempty page, so the text never starts
            // with blank lines.
            string separator = "";

            foreach (Page page in document.GetPages())
            {
                cancellationToken.ThrowIfCancellationRequested();

                string[] parts = new[]
                {
                    ContentOrderTextExtractor.GetText(page).Trim(), ImageMarks(page, images, cancellationToken)
                };
                // Pages with neither text nor image marks add no heading.
                List<string> lines = parts.Where(line => line.Length > 0).ToList();

                if (lines.Count > 0)
                {
                    // Text past the limit still counts towards the omitted length, though it's
                    // dropped.
                    text.Append($"{separator}## Page {page.Number}\n{string.Join("\n", lines)}");
                    separator = "\n\n";
                }
            }

            return Task.FromResult(new DocumentContent(text.Text, text.OmittedLength, images.Images));
        }
    }

    /// <summary>Gets the markers of the images encoded in the page.</summary>
    private static string ImageMarks(Page page, DocumentImageCollector images, CancellationToken cancellationToken)
    {
        List<IPdfImage> slots;

        try
        {
            // Image masks are skipped; the other images are taken from top to bottom and from left to right.
            slots = page.GetImages().Where(image => !image.IsImageMask).
                OrderByDescending(image => image.BoundingBox.Top).ThenBy(image => image.BoundingBox.Left).ToList();
        }
        catch (Exception exception) when (IsBrokenImage(exception))
        {
            // Broken image resources don't affect reading of an actual text.
            return images.MarkUnsupported();
        }

        List<string> marks = new List<string>();

        foreach (IPdfImage image in slots)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The remaining byte budget is passed before each image, so earlier images shrink what
            // later ones may decode to.
            string? mark = images.Mark(Data(image, images.RemainingBytes));

            // Null or empty marks are dropped so no blank separators appear.
            if (mark is { Length: > 0 })
                marks.Add(mark);
        }

        return string.Join(" ", marks);
    }

    /// <summary>Gets the encoded data of an image.</summary>
    /// <param name="image">The image data.</param>
    /// <param name="remainingBytes">The number of decoded bytes that may be required at most.</param>
    private static ReadOnlySpan<byte> Data(IPdfImage image, long remainingBytes)
    {
        // JPEG images and those too large to decode are added exactly as they're stored.
        if (ImageSignature.MediaTypeOf(image.RawBytes) == "image/jpeg" ||
            (long)image.WidthInSamples * image.HeightInSamples * 3 > remainingBytes)
            return image.RawBytes;

        try
        {
            // Images that can't be converted fall back to their stored bytes.
            return image.TryGetPng(out byte[]? png) ? png : image.RawBytes;
        }
        catch (Exception exception) when (IsBrokenImage(exception))
        {
            // Broken image resources don't affect reading of an actual text.
            return image.RawBytes;
        }
    }

    /// <summary>Determines whether an exception concerns a damaged image embedded in the document.</summary>
    private static bool IsBrokenImage(Exception exception) =>
        exception is PdfDocumentFormatException or InvalidOperationException or NotSupportedException or KeyNotFoundException or
            IndexOutOfRangeException || exception.GetType() == typeof(Exception);
                // PdfPig raises a plain exception (invalid char filter) when a character can't be decoded through a font's encoding table.

    /// <summary>Opens a PDF document without requesting its unavailable fonts.</summary>
    private static PdfDocument Open(Stream content)
    {
        try
        {
            return PdfDocument.Open(content, new ParsingOptions { SkipMissingFonts = true });
        }
        catch (PdfDocumentEncryptedException exception)
        {
            // Encrypted PDFs are reported with the same exception as protected Office documents.
            throw new ProtectedFileException(exception);
        }
    }
}
