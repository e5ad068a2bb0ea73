using System;
using System.Globalization;
using System.Windows.Data;
using Prisarix.Reflection;

namespace Prisarix.Data.Editor
{
    /// <summary>
    /// Конвертер источника данных таблицы <see cref="Prisarix.Data.DbImages"/> в источник изображение
    /// </summary>
    public sealed class DbImageToImageSourceConverter : IValueConverter
    {
        /// <summary>
        /// Глобальный ресурс
        /// </summary>
        public static readonly DbImageToImageSourceConverter Instance = new DbImageToImageSourceConverter();

        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (((value as ObjectTypeDescriptor)?.Object) as DbImages)?.Image;

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The Image.Source binding in the editor is one-way, and the image changes only
            // through the modal editor.
            throw new NotSupportedException();
        }
    }
}
