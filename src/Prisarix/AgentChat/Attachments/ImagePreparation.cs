using System;
using System.Collections.Immutable;
using System.IO;
using System.Threading;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;

namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// Encodes picture data as a thumbnail and lowers its size
/// </summary>
internal sealed class ImagePreparation
{
    private const int ThumbnailEdge = 320;
    private const string PngMediaType = "image/png";

    /// <summary>
    /// Creates a preparation
    /// </summary>
    /// <param name="codec">The codec that decodes pictures and encodes them as PNG</param>
    /// <param name="options">The size limits of the application</param>
    public ImagePreparation(IImageCodec codec, AttachmentOptions options)
    {
        Guard.ThrowIf.Argument.IsNull(codec);
        Guard.ThrowIf.Argument.IsNull(options);
        _codec = codec;
        _options = options;
    }

    /// <summary>
    /// Prepares a picture
    /// </summary>
    /// <param name="source">The picture in an accepted format</param>
    /// <param name="cancellationToken">The cancellation token</param>
    /// <exception cref="InvalidDataException">The data is not a picture, has no size in its header, or cannot be read</exception>
    /// <exception cref="ImageTooLargeException">The picture has more pixels than the application accepts</exception>
    public ChatImage Prepare(ImmutableArray<byte> source, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!source.IsDefault, nameof(source));
        string? mediaType = ImageSignature.MediaTypeOf(source.AsSpan());
        // A bitmap has no media type here, so it is accepted but always re-encoded below.
        if (mediaType is null && !ImageSignature.IsBitmap(source.AsSpan()))
        {
            throw new InvalidDataException("The data is not an image.");
        }
        long pixels = ImageSignature.PixelsOf(source.AsSpan()) ?? throw new InvalidDataException("The image header has no size.");
        // The pixel count from the header is checked before decoding, so an oversized picture is
        // never decoded.
        if (pixels > _options.MaxImagePixels)
        {
            throw new ImageTooLargeException(pixels, _options.MaxImagePixels);
        }
        using IDecodedImage decoded = _codec.Decode(source);
        cancellationToken.ThrowIfCancellationRequested();
        ImmutableArray<byte> thumbnail = Encode(decoded, ThumbnailEdge);
        int longSide = Math.Max(decoded.Width, decoded.Height);
        // The source bytes are kept only when the format has a media type and both edge and byte
        // limits hold; otherwise the picture becomes PNG.
        if (mediaType is not null && longSide <= _options.ImageMaxEdge && source.Length <= _options.MaxImageBytes)
        {
            return new(mediaType, source, decoded.Width, decoded.Height, thumbnail);
        }
        return EncodeWithinLimits(decoded, thumbnail, cancellationToken);
    }

    /// <summary>
    /// Re-encodes a picture as PNG, keeping its thumbnail
    /// </summary>
    public ChatImage ToPng(ChatImage image)
    {
        Guard.ThrowIf.Argument.IsNull(image);
        using IDecodedImage decoded = _codec.Decode(image.Data);
        return EncodeWithinLimits(decoded, image.Thumbnail, CancellationToken.None);
    }

    private static ImmutableArray<byte> Encode(IDecodedImage image, int edge)
    {
        (int width, int height) = Fit(image, edge);
        return image.EncodePng(width, height);
    }

    private ChatImage EncodeWithinLimits(IDecodedImage image, ImmutableArray<byte> thumbnail, CancellationToken cancellationToken)
    {
        // The first try keeps the size when the long side is already within the edge limit.
        int edge = Math.Min(Math.Max(image.Width, image.Height), _options.ImageMaxEdge);
        (int width, int height) = Fit(image, edge);
        cancellationToken.ThrowIfCancellationRequested();
        ImmutableArray<byte> data = image.EncodePng(width, height);
        while (data.Length > _options.MaxImageBytes)
        {
            // Once the edge is 1 no smaller size remains, so the loop ends with an error instead
            // of repeating.
            if (edge == 1)
            {
                throw new InvalidDataException("The image does not fit into the size limit.");
            }
            // PNG size grows roughly with area, so the edge shrinks by the square root of the byte
            // overshoot plus a 10% margin, e.g. 1000 at 4 MB against a 1 MB limit gives 1000 × 0.9
            // × 0.5 = 450.
            edge = Math.Max(1, (int)(edge * 0.9 * Math.Sqrt((double)_options.MaxImageBytes / data.Length)));
            (width, height) = Fit(image, edge);
            cancellationToken.ThrowIfCancellationRequested();
            data = image.EncodePng(width, height);
        }
        return new(PngMediaType, data, width, height, thumbnail);
    }

    private static (int Width, int Height) Fit(IDecodedImage image, int edge)
    {
        int longSide = Math.Max(image.Width, image.Height);
        // Both sides scale by the same factor and round half away from zero, never below 1, e.g.
        // 4000×3000 fitted to 320 gives 320×240.
        int Scale(int side) => Math.Max(1, (int)Math.Round((double)side * edge / longSide, MidpointRounding.AwayFromZero));
        return longSide <= edge ? (image.Width, image.Height) : (Scale(image.Width), Scale(image.Height));
    }

    private readonly IImageCodec _codec;
    private readonly AttachmentOptions _options;
}
