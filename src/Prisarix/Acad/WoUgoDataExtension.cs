/*
 * Turns a WoUgoData preview handle into a GDI+ Bitmap, or returns null when there is no preview.
 * When the image border is mostly pure black, it swaps pure black and pure white so the preview
 * shows dark content on a light background.
 */
using System;
using System.Drawing;

namespace Prisarix.Acad
{
    public static class WoUgoDataExtension
    {
        public static Bitmap PreviewImageView(this WoUgoData woUgoData)
        {
            if (!woUgoData.IsPreviewImage)
            {
                return null;
            }
                        
            using (HBitmapInterop hBitmap = new HBitmapInterop(woUgoData.ImgPreview))
            {
                IntPtr hbitmap = hBitmap.GetHBitmap();

                // The converted image is disposed when this block ends, so a clone or a newly
                // drawn bitmap is returned instead of the image itself.
                using (Bitmap image = Image.FromHbitmap(hbitmap))
                {
                    return InvertBlackWhiteIfDarkBorder(image);
                }
            }            
        }

        private static Bitmap InvertBlackWhiteIfDarkBorder(Bitmap source)
        {
            Guard.ThrowIf.Argument.IsNull(source, "source");

            int blackCount = 0, whiteCount = 0;
            // Samples the top row, then the left column from row 1 so the corner is not counted
            // twice; a 4×3 image gives 4 + 2 = 6 sampled pixels.
            for (int i = 0; i < source.Width; i++)
            {
                CountPixel(source.GetPixel(i, 0), ref blackCount, ref whiteCount);
            }

            for (int i = 1; i < source.Height; i++)
            {
                CountPixel(source.GetPixel(0, i), ref blackCount, ref whiteCount);
            }

            // Only pure black and pure white pixels count; a tie, or a border with no such pixels,
            // leaves the image unchanged.
            var invert = blackCount > whiteCount && source != null && source.Width > 0 && source.Height > 0;
            if (!invert)
            {
                return (Bitmap)source.Clone();
            }

            return InvertBlackWhite(source);
        }

        private static Bitmap InvertBlackWhite(Bitmap source)
        {
            var result = new Bitmap(source.Width, source.Height, source.PixelFormat);

            for (int y = 0; y < source.Height; y++)
            {
                for (int x = 0; x < source.Width; x++)
                {
                    var pixel = source.GetPixel(x, y);
                    // Each pixel is copied: pure black becomes white, pure white becomes black,
                    // and any other color is kept.
                    if (pixel.R == 0 && pixel.G == 0 && pixel.B == 0)
                    {
                        result.SetPixel(x, y, Color.White);
                    }
                    else if (pixel.R == 255 && pixel.G == 255 && pixel.B == 255)
                    {
                        result.SetPixel(x, y, Color.Black);
                    }
                    else
                    {
                        result.SetPixel(x, y, pixel);
                    }
                }
            }

            return result;
        }

        private static void CountPixel(Color color, ref int blackCount, ref int whiteCount)
        {
            if (color.R == 0 && color.G == 0 && color.B == 0)
            {
                blackCount++;
            }
            else if (color.R == 255 && color.G == 255 && color.B == 255)
            {
                whiteCount++;
            }
        }
    }
}
