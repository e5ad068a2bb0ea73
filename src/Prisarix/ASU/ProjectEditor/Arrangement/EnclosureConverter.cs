/*
 * Turns an enclosure value into grid text: the display text is the DbName of the record that
 * GridValue.RecordOf finds in the value, or the localized "no enclosure selected" text when no
 * record is found. ConvertFrom returns null for a null value and hands anything else to the base
 * TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>Показывает корпус в сетке: имя записи либо «Корпус не выбран».</summary>
public sealed class EnclosureConverter:TypeConverter
{
	/// <see cref="TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)"/>
	public override bool CanConvertTo(ITypeDescriptorContext? context,Type? destinationType)
		=>destinationType==typeof(string)||base.CanConvertTo(context,destinationType);

	/// <see cref="TypeConverter.ConvertTo(ITypeDescriptorContext,CultureInfo,object,Type)"/>
	public override object? ConvertTo(
		ITypeDescriptorContext? context,
		CultureInfo? culture,
		object? value,
		Type? destinationType)
	{
		// A null destinationType throws here, before the string check below.
		ThrowIf.Argument.IsNull(destinationType,nameof(destinationType));

		// Only string output is handled here, so any other target type goes back to the base
		// converter.
		if(destinationType!=typeof(string))
			return base.ConvertTo(context,culture,value,destinationType);

		// When no record is found, the placeholder text is shown instead of the name.
		return GridValue.RecordOf(value) is {} record
			?record.DbName
			:AsuProjectEditorLocalizationDictionary.КорпусНеВыбран.GetLocalizedString();
	}

	/// <see cref="TypeConverter.ConvertFrom(ITypeDescriptorContext,CultureInfo,object)"/>
	public override object? ConvertFrom(ITypeDescriptorContext? context,CultureInfo? culture,object? value)
		=>value==null?null:base.ConvertFrom(context,culture,value);
}
