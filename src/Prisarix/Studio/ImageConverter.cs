/*
 * Converts between System.Drawing images and the kit's image sources, both as static helpers and
 * as a WPF value converter. Forward, the image is encoded to PNG in a memory stream, which feeds a
 * BitmapImage that is then wrapped in a BitmapContainer. Backward, only sources that are
 * IBitmapSource are turned back into bitmaps through ImageUtils. Null, or a value of another type,
 * gives null in both directions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Prisarix.Kit.ImageContainer;

namespace Prisarix.Studio
{
    [ValueConversion(typeof(Image), typeof(ImageSource))]
    public sealed class ImageConverter : IValueConverter
    {
        [NotNull]
        public static readonly ImageConverter Instance = new ImageConverter();

#pragma warning disable CA1416 // Проверка совместимости платформы
        public static IImageSource Convert(Image value)
        {
            if (value == null)
                return null;
            var source = value;
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            var memoryStream = new MemoryStream();
            source.Save(memoryStream, ImageFormat.Png);
            // The stream must be rewound after Save, because BitmapImage reads from the stream's
            // current position.
            memoryStream.Seek(0, SeekOrigin.Begin);
            bitmap.StreamSource = memoryStream;
            bitmap.EndInit();
            return new BitmapContainer(bitmap);
        }

        public static Image ConvertBack(IImageSource value)
        {
            if (value is not IBitmapSource bitmap)
                return null;
            return ImageUtils.BitmapSourceToBitmap(bitmap);
        }
#pragma warning restore CA1416 // Проверка совместимости платформы

        #region IValueConverter Members
        /// <summary>
        /// The "as" cast turns any value that is not an Image into null, and so into a null result.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value as Image);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertBack(value as IImageSource);
        }

        #endregion
    }
}
