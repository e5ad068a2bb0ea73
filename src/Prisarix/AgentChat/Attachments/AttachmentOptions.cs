using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Settings;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json.Serialization;

namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// The attachment related high level settings.
/// </summary>
internal sealed record AttachmentOptions
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AttachmentOptions"/> record.
    /// </summary>
    /// <param name="textExtensions">The file extensions that are read as plain text.</param>
    /// <param name="maxFileMegabytes">The file size limit in megabytes.</param>
    /// <param name="maxCharacters">The reserved size of the text part of a prompt.</param>
    /// <param name="imageExtensions">The file extensions of the image attachments.</param>
    /// <param name="imageMaxEdge">The longest edge an image is resized to.</param>
    /// <param name="imageMaxMegabytes">The image size in megabytes an attached image is compressed to.</param>
    /// <param name="imageMaxMegapixels">The image pixel limit of an upload, in megapixels.</param>
    /// <param name="documentImagesMaxMegabytes">The combined size limit of the images extracted from a document.</param>
    /// <param name="requestMaxImages">The largest number of images sent in a single request.</param>
    /// <param name="requestImagesMaxMegabytes">The combined size limit of the images sent in a single request.</param>
    /// <param name="maxUnpackedMegabytes">The limit on the uncompressed size of the parts of an archive document.</param>
    public AttachmentOptions(ImmutableArray<string> textExtensions, int maxFileMegabytes, int maxCharacters, ImmutableArray<string> imageExtensions, int imageMaxEdge, int imageMaxMegabytes, int imageMaxMegapixels, int documentImagesMaxMegabytes, int requestMaxImages, int requestImagesMaxMegabytes, int maxUnpackedMegabytes)
    {
        // A default array has no backing storage, so CheckExtensions and SequenceEqual would throw
        // on it; an empty array is accepted.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!textExtensions.IsDefault);
        // Every limit must be at least one, so a derived byte or pixel limit is never zero or
        // negative.
        Guard.ThrowIf.Argument.NegativeOrZero(maxFileMegabytes);
        Guard.ThrowIf.Argument.NegativeOrZero(maxCharacters);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!imageExtensions.IsDefault);
        Guard.ThrowIf.Argument.NegativeOrZero(imageMaxEdge);
        Guard.ThrowIf.Argument.NegativeOrZero(imageMaxMegabytes);
        Guard.ThrowIf.Argument.NegativeOrZero(imageMaxMegapixels);
        Guard.ThrowIf.Argument.NegativeOrZero(documentImagesMaxMegabytes);
        Guard.ThrowIf.Argument.NegativeOrZero(requestMaxImages);
        Guard.ThrowIf.Argument.NegativeOrZero(requestImagesMaxMegabytes);
        Guard.ThrowIf.Argument.NegativeOrZero(maxUnpackedMegabytes);

        // Both lists are checked before any property is set, so a rejected extension leaves no
        // half-built record.
        CheckExtensions(textExtensions, "text", nameof(textExtensions));
        CheckExtensions(imageExtensions, "image", nameof(imageExtensions));

        TextExtensions = textExtensions;
        MaxFileMegabytes = maxFileMegabytes;
        MaxCharacters = maxCharacters;
        ImageExtensions = imageExtensions;
        ImageMaxEdge = imageMaxEdge;
        ImageMaxMegabytes = imageMaxMegabytes;
        ImageMaxMegapixels = imageMaxMegapixels;
        DocumentImagesMaxMegabytes = documentImagesMaxMegabytes;
        RequestMaxImages = requestMaxImages;
        RequestImagesMaxMegabytes = requestImagesMaxMegabytes;
        MaxUnpackedMegabytes = maxUnpackedMegabytes;
    }

    /// <summary>
    /// The file extensions that are read as plain text.
    /// </summary>
    public ImmutableArray<string> TextExtensions { get; }

    /// <summary>
    /// The file size limit in megabytes.
    /// </summary>
    public int MaxFileMegabytes { get; }

    /// <summary>
    /// The reserved size of the text part of a prompt.
    /// </summary>
    public int MaxCharacters { get; }

    /// <summary>
    /// The file extensions of the image attachments.
    /// </summary>
    public ImmutableArray<string> ImageExtensions { get; }

    /// <summary>
    /// The longest edge an image is resized to.
    /// </summary>
    public int ImageMaxEdge { get; }

    /// <summary>
    /// The image size in megabytes an attached image is compressed to.
    /// </summary>
    public int ImageMaxMegabytes { get; }

    /// <summary>
    /// The image pixel limit of an upload, in megapixels.
    /// </summary>
    public int ImageMaxMegapixels { get; }

    /// <summary>
    /// The combined size limit of the images extracted from a document.
    /// </summary>
    public int DocumentImagesMaxMegabytes { get; }

    /// <summary>
    /// The largest number of images sent in a single request.
    /// </summary>
    public int RequestMaxImages { get; }

    /// <summary>
    /// The combined size limit of the images sent in a single request.
    /// </summary>
    public int RequestImagesMaxMegabytes { get; }

    /// <summary>
    /// The limit on the uncompressed size of the parts of an archive document.
    /// </summary>
    public int MaxUnpackedMegabytes { get; }

    /// <summary>
    /// The file size limit in bytes.
    /// </summary>
    [JsonIgnore]
    public long MaxFileBytes => MaxFileMegabytes * 1024L * 1024L;

    /// <summary>
    /// The image size limit in bytes an attached image is compressed to.
    /// </summary>
    [JsonIgnore]
    public long MaxImageBytes => ImageMaxMegabytes * 1024L * 1024L;

    /// <summary>
    /// The size limit in bytes of a clipboard image to accept as an attachment.
    /// </summary>
    [JsonIgnore]
    public long MaxClipboardImageBytes => ImageMaxMegapixels * 32L * 1000L * 1000L / 8L + 2 * 1024L;

    /// <summary>
    /// The image pixel limit of an upload.
    /// </summary>
    internal long MaxImagePixels => ImageMaxMegapixels * 1000L * 1000L;

    /// <summary>
    /// The combined size limit in bytes of the images extracted from a document.
    /// </summary>
    internal long DocumentImagesMaxBytes => DocumentImagesMaxMegabytes * 1024L * 1024L;

    /// <summary>
    /// The limit in bytes on the uncompressed size of the parts of an archive document.
    /// </summary>
    internal long MaxUnpackedBytes => MaxUnpackedMegabytes * 1024L * 1024L;

    /// <summary>
    /// Gets the image budget of a single request on a provider.
    /// </summary>
    /// <param name="provider">The provider.</param>
    internal ImageBudget RequestImagesFor(ProviderSettings? provider) =>
        new(provider?.MaxRequestImages is { } count ? Math.Min(count, RequestMaxImages) : RequestMaxImages, RequestImagesMaxMegabytes * 1024L * 1024L);

    /// <inheritdoc/>
    public bool Equals(AttachmentOptions? other) =>
        other is not null
        && TextExtensions.SequenceEqual(other.TextExtensions)
        && MaxFileMegabytes == other.MaxFileMegabytes
        && MaxCharacters == other.MaxCharacters
        && ImageExtensions.SequenceEqual(other.ImageExtensions)
        && ImageMaxEdge == other.ImageMaxEdge
        && ImageMaxMegabytes == other.ImageMaxMegabytes
        && ImageMaxMegapixels == other.ImageMaxMegapixels
        && DocumentImagesMaxMegabytes == other.DocumentImagesMaxMegabytes
        && RequestMaxImages == other.RequestMaxImages
        && RequestImagesMaxMegabytes == other.RequestImagesMaxMegabytes
        && MaxUnpackedMegabytes == other.MaxUnpackedMegabytes;

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // Only the list lengths are hashed, not their items; records equal under SequenceEqual
        // still get equal hashes.
        HashCode hash = new();
        hash.Add(TextExtensions.Length);
        hash.Add(MaxFileMegabytes);
        hash.Add(MaxCharacters);
        hash.Add(ImageExtensions.Length);
        hash.Add(ImageMaxEdge);
        hash.Add(ImageMaxMegabytes);
        hash.Add(ImageMaxMegapixels);
        hash.Add(DocumentImagesMaxMegabytes);
        hash.Add(RequestMaxImages);
        hash.Add(RequestImagesMaxMegabytes);
        hash.Add(MaxUnpackedMegabytes);
        return hash.ToHashCode();
    }

    /// <summary>
    /// Throws on the first extension that fails FileExtension.IsValid and names it and the
    /// parameter; an empty list passes.
    /// </summary>
    private static void CheckExtensions(ImmutableArray<string> extensions, string kind, string parameterName)
    {
        foreach (string extension in extensions)
        {
            if (!FileExtension.IsValid(extension))
                throw new ArgumentException($"The {kind} extension '{extension}' must start with a dot and have a name.", parameterName);
        }
    }
}
