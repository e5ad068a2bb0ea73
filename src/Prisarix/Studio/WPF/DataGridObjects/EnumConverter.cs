/*
 * Converts between values of the enum T and their display titles held by EnumManager, comparing by
 * string form in both directions. Null input, or input that matches no entry, yields null.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Prisarix.Reflection;

namespace Prisarix.Studio.WPF.DataGridObjects
{
    public class EnumConverter<T> : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return null;
            }

            foreach (EnumManager.EnumItem item in EnumManager.GetEnumManager(typeof(T)).Values)
            {
                // Because both sides are compared with ToString, the bound value may be the enum
                // itself or its name as a string.
                if (item.Value.ToString() == value.ToString())
                {
                    return item.Title;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return null;
            }

            foreach (EnumManager.EnumItem item in EnumManager.GetEnumManager(typeof(T)).Values)
            {
                // Titles must match exactly; when two entries share a title, the first one listed
                // wins.
                if (item.Title == value.ToString())
                {
                    return item.Value;
                }
            }
            return null;
        }
    }
}
