/*
 * Value converters for WPF bindings that turn System.Drawing bitmaps and UGO preview data into
 * images; both are one-way, since ConvertBack returns null.
 */
using System;
using System.Windows.Data;
using System.Drawing;
using Prisarix.Acad;
using Prisarix.Studio;
using ImageConverter = Prisarix.Studio.ImageConverter;


namespace Prisarix.Piping.Common.Forms
{
    public class BitmapSourceToImageSourceConverter : IValueConverter
    {
        /// <summary>
        /// Holds no state, so this shared instance can serve every binding.
        /// </summary>
        public static BitmapSourceToImageSourceConverter Instance = new BitmapSourceToImageSourceConverter();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var bitmap = value as Bitmap;

            // Any value that is not a Bitmap, null included, yields no image.
            if (bitmap == null)
                return null;

            return ImageConverter.Convert(bitmap);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public sealed class WoUgoDataToImageSourceConverter : IValueConverter
    {
        public static WoUgoDataToImageSourceConverter Instance = new WoUgoDataToImageSourceConverter();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The direct cast requires a WoUgoData, and any other type throws.
            var ugoData = (WoUgoData)value;

            // The ?. yields null when ImageConverter.Convert returns null for the preview.
            return ImageConverter.Convert(ugoData.PreviewImageView())?.Source;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
