/*
 * Lets multi-line text be edited as one line. Stored CRLF line breaks are shown as the two
 * characters backslash and n, and a typed backslash-n turns back into CRLF. Only string values are
 * converted; any other value gives null.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Prisarix.CAE.Project
{
	public sealed class MultilineConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			var stringValue = value as string;
			if (stringValue == null)
				return null;

			// Example: the typed text Line1\nLine2, with a literal backslash, becomes Line1, CRLF,
			// Line2. Every backslash-n in the text is converted, even one meant literally.
			return stringValue.Replace(@"\n", "\r\n");
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			var stringValue = value as string;
			if (stringValue == null)
				return null;

			// Only CRLF pairs are escaped; a lone LF or CR is left as it is.
			return stringValue.Replace("\r\n", @"\n");
		}
	}
}
