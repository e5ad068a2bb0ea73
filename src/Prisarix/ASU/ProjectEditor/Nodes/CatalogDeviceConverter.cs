/*
 * Type converter for grid cells holding a catalog device. It shows the device record's DbName as
 * text, or a localized not-found message when the value yields no record. Conversion from other
 * types goes to the base TypeConverter, except for null, which maps straight to null.
 */
using System.ComponentModel;
using System.Globalization;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Nodes
{
    public sealed class CatalogDeviceConverter : TypeConverter
    {
        public override System.Boolean CanConvertTo(
            ITypeDescriptorContext? context,
            System.Type? destinationType)
        {
            return destinationType == typeof(System.String) || base.CanConvertTo(context, destinationType);
        }

        public override System.Object? ConvertTo(
            ITypeDescriptorContext? context,
            CultureInfo? culture,
            System.Object? value,
            System.Type? destinationType)
        {
            Guard.ThrowIf.Argument.IsNull(destinationType);

            // Only string display is handled here; every other target type goes to the base
            // converter.
            if (destinationType != typeof(System.String))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }
            // When RecordOf yields no record, the cell shows the localized message instead of a
            // name.
            if (GridValue.RecordOf(value) is not { } device)
            {
                return AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString();
            }
            return device.DbName;
        }

        public override System.Object? ConvertFrom(
            ITypeDescriptorContext? context,
            CultureInfo? culture,
            System.Object? value)
        {
            // A null value returns null without reaching the base converter.
            return value is not null
                ? base.ConvertFrom(context, culture, value)
                : null;
        }
    }
}
