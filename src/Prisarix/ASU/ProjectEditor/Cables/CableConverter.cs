/*
 * Turns a cable property value into the text of a property grid column. For string targets it
 * shows the database record's name, or a localized "no cable selected" text when no record is
 * found. Other targets go to the base converter, and ConvertFrom returns null for null input.
 */
using System;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Platform.Localization;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.WireCommon.Db;

namespace Prisarix.ASU.ProjectEditor.Cables;

/// <summary>
/// Колонка «Кабель» в таблице свойств: показывает имя записи кабеля из базы
/// или «Кабель не выбран».
/// </summary>
public sealed class CableConverter : System.ComponentModel.TypeConverter
{
    /// <inheritdoc />
    public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext? context, Type? destinationType)
        => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

    /// <inheritdoc />
    public override object? ConvertTo(System.ComponentModel.ITypeDescriptorContext? context,
        System.Globalization.CultureInfo? culture, object? value, Type? destinationType)
    {
        // A null target throws here, before the string test, so the base converter never receives
        // it.
        ArgumentNullException.ThrowIfNull(destinationType);
        if (destinationType != typeof(string))
            return base.ConvertTo(context, culture, value, destinationType);
        // When RecordOf yields no record, the cell shows the localized placeholder instead of
        // staying empty.
        return GridValue.RecordOf(value) is { } record ? record.DbName
            : AsuProjectEditorLocalizationDictionary.КабельНеВыбран.GetLocalizedString();
    }

    /// <inheritdoc />
    public override object? ConvertFrom(System.ComponentModel.ITypeDescriptorContext? context,
        System.Globalization.CultureInfo? culture, object value)
        => value is null ? null : base.ConvertFrom(context, culture, value);
}
