/*
 * Turns a strip material value into text for the property grid. For a string target,
 * GridValue.RecordOf looks up the record and its DbName is shown. If no record is found, the
 * localized ОборудованиеНеНайденоВБазе text is shown instead. Other targets go to the base
 * TypeConverter. ConvertFrom returns null for null input instead of passing it to the base class.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.ASU.Core;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Показывает материал полосы именем устройства из базы, а не её кодом.</summary>
    public sealed class StripMaterialConverter : TypeConverter
    {
        /// <inheritdoc />
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

        /// <inheritdoc />
        public override object? ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object? value, Type destinationType)
        {
            // Checked first, so a null destinationType fails here with an argument error instead
            // of reaching the base call.
            Guard.ThrowIf.Argument.IsNull(destinationType, nameof(destinationType));

            if (destinationType != typeof(string))
                return base.ConvertTo(context, culture, value, destinationType);

            var record = GridValue.RecordOf(value);
            return record is null ? LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.ОборудованиеНеНайденоВБазе) : record.DbName;
        }

        /// <inheritdoc />
        public override object? ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object? value) => value is null ? null : base.ConvertFrom(context, culture, value);
    }
}
