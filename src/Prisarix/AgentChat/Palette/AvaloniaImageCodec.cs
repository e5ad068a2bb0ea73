namespace Prisarix.AgentChat.Palette;

using System.Collections.Immutable;
using Avalonia;
using Avalonia.Media.Imaging;
using NAzH = Prisarix.AgentChat.Hosting;

/// <summary>Decodes and scales the chat's images with Avalonia's bitmaps</summary>
internal sealed class AvaloniaImageCodec
    : NAzH::IImageCodec
{
    /// <inheritdoc/>
    public NAzH::IDecodedImage Decode(ImmutableArray<byte> source)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!source.IsDefault, nameof(source));

        using var stream = new MemoryStream(source.ToArray(), writable: false);
        return new DecodedImage(new Bitmap(stream));
    }

    /// <summary>One decoded bitmap, encoded back as PNG at any size</summary>
    private sealed class DecodedImage
        : Disposable
        , NAzH::IDecodedImage
    {
        private readonly Bitmap _bitmap;

        public DecodedImage(Bitmap bitmap) => _bitmap = bitmap;

        /// <inheritdoc/>
        public int Width => _bitmap.PixelSize.Width;

        /// <inheritdoc/>
        public int Height => _bitmap.PixelSize.Height;

        /// <inheritdoc/>
        public ImmutableArray<byte> EncodePng(int width, int height)
        {
            Guard.ThrowIf.Argument.NegativeOrZero(width);
            Guard.ThrowIf.Argument.NegativeOrZero(height);

            using var stream = new MemoryStream();
            if (width == Width && height == Height)
            {
                _bitmap.Save(stream);
            }
            else
            {
                // High quality keeps text in screenshots readable after the image is scaled down.
                using var scaled = _bitmap.CreateScaledBitmap(new PixelSize(width, height), BitmapInterpolationMode.HighQuality);
                scaled.Save(stream);
            }

            return ImmutableArray.Create(stream.ToArray());
        }

        /// <inheritdoc/>
        protected override void FreeManagedResources() => _bitmap.Dispose();
    }
}
