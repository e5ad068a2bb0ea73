/*
 * One-way converter that turns a zero-based value into a one-based number via its string form, so
 * "0" gives 1, and null stays null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.View;

public sealed class RowToIndexConverter : IValueConverter
{
	public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value != null)
		{
			return int.Parse(value.ToString()) + 1;
		}

		return null;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}
}
