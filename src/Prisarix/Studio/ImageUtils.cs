/*
 * Converts images between WPF bitmap sources, System.Drawing bitmaps and PNG bytes. Conversion to
 * a System.Drawing image goes through a static cache keyed by the source's hash code, so a source
 * seen before returns the same Bitmap object. On Windows the source is encoded as BMP and copied
 * pixel by pixel; on other systems it is converted to premultiplied BGRA and copied in one block.
 * The byte-array helpers encode and decode PNG and turn any failure into null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Prisarix.Kit.ImageContainer;

namespace Prisarix.Studio
{
    /// <summary>
    /// Класс работы с миниатюрами
    /// </summary>
    public class ImageUtils
    {
        /// <summary>
        /// Maps a source's hash code to the bitmap made from it; this class only adds entries, so a
        /// cached Bitmap is shared by all callers and kept for the life of the process.
        /// </summary>
        private static readonly Dictionary<int, Bitmap> BitmapSourceToBitmapCache = new Dictionary<int, Bitmap>();

        /// <summary>
        /// An image source that is not an IBitmapSource becomes null here and so yields null.
        /// </summary>
        public static Image BitmapSourceToBitmap(IImageSource srs) => BitmapSourceToBitmap(srs as IBitmapSource);

        /// <summary>
        /// Конвертирует объект System.Windows.Media.Imaging.BitmapSource в объект System.Drawing.Bitmap
        /// </summary>
        public static Image BitmapSourceToBitmap(IBitmapSource bitmapSource)
        {
            var source = bitmapSource?.Source as BitmapSource;
            if (source is null)
                return null;
            if (!BitmapSourceToBitmapCache.TryGetValue(source.GetHashCode(), out var ef))
            {
                ef = OS.CurrentOS == OsType.Windows ? GetBitmapOnWindows(source) : GetBitmapOnLinux(source);
                BitmapSourceToBitmapCache.Add(source.GetHashCode(), ef);
            }
            return ef;
        }

        private static Bitmap GetBitmapOnWindows(BitmapSource source)
        {
            using var ms = new MemoryStream();
            var encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            encoder.Save(ms);
            ms.Position = 0;

            var img = new byte[ms.Length];
            ms.Read(img, 0, (int) ms.Length);
            var bitmap = new Bitmap(source.PixelWidth, source.PixelHeight, PixelFormat.Format32bppArgb);
            // The file header gives where the pixel data starts, at byte 10.
            var pixelDataOffset = BitConverter.ToInt32(img, 10);
            for (var iy = 0; iy < source.PixelHeight; iy++)
            {
                for (var ix = 0; ix < source.PixelWidth; ix++)
                {
                    // Each row takes PixelWidth times 4 bytes in blue, green, red, alpha order; in
                    // a 10-pixel-wide image, pixel (3, 2) starts at offset + 2*40 + 3*4 = offset +
                    // 92.
                    var p = pixelDataOffset + iy * source.PixelWidth * 4 + ix * 4;
                    var b = img[p];
                    var g = img[p + 1];
                    var r = img[p + 2];
                    var a = img[p + 3];
                    // BMP rows are stored bottom-up, so file row iy goes to bitmap row PixelHeight
                    // - iy - 1; in a 5-row image, file row 0 becomes row 4.
                    bitmap.SetPixel(ix, source.PixelHeight - iy - 1, Color.FromArgb(a, r, g, b));
                }
            }

            return bitmap;
        }

        private static Bitmap GetBitmapOnLinux(BitmapSource source)
        {
            // The bitmap is locked write-only, and the source, converted to premultiplied BGRA to
            // match Format32bppPArgb, is copied into its buffer with the bitmap's stride; an empty
            // Int32Rect copies the whole source.
            var bitmap = new Bitmap(source.PixelWidth, source.PixelHeight, PixelFormat.Format32bppPArgb);
            var bmpData = bitmap.LockBits(new System.Drawing.Rectangle(System.Drawing.Point.Empty, bitmap.Size), ImageLockMode.WriteOnly, bitmap.PixelFormat);
            new FormatConvertedBitmap(source, System.Windows.Media.PixelFormats.Pbgra32, null, 0).CopyPixels(System.Windows.Int32Rect.Empty, bmpData.Scan0, bmpData.Height * bmpData.Stride, bmpData.Stride);
            bitmap.UnlockBits(bmpData);

            return bitmap;
        }

        public static byte[] ConvertImageSourceToByteArray(IImageSource imageToConvert) => ConvertImageSourceToByteArray(imageToConvert as IBitmapSource);

        /// <summary>
        /// Преобразование BitmapSource в byte[]
        /// </summary>
        /// <param name="imageToConvert"></param>
        /// <returns></returns>
        public static byte[] ConvertImageSourceToByteArray(IBitmapSource imageToConvert)
        {
            // Any exception is swallowed and the method returns null, including one from a null
            // argument or from a source that is not a BitmapSource.
            byte[] result = null;
            try
            {
                var memoryStream = new MemoryStream();
                var encoder = new PngBitmapEncoder();
                var frame = BitmapFrame.Create(imageToConvert.Source as BitmapSource);
                encoder.Frames.Add(frame);
                encoder.Save(memoryStream);
                result = memoryStream.ToArray();
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Преобразование byte[] в IImageSource
        /// </summary>
        /// <param name="myByteArray"></param>
        /// <returns></returns>
        public static IImageSource ConvertByteArrayToImageSource(byte[] myByteArray)
        {
            // Null input and any decoding error both give null; the bytes must be PNG, and only
            // the first frame is wrapped in a BitmapContainer.
            if (myByteArray is null)
                return null;
            try
            {
                var memoryStream = new MemoryStream(myByteArray, 0, myByteArray.Length);
                var decoder = new PngBitmapDecoder(memoryStream, BitmapCreateOptions.None, BitmapCacheOption.Default);
                var bitmapFrame = decoder.Frames[0];
                return bitmapFrame is null ? null : new BitmapContainer(bitmapFrame);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
