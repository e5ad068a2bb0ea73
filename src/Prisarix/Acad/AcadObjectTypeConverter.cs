/*
 * Turns a CAD object, or a property-grid descriptor wrapping one, into its ToString text for
 * display. With no object found the text is empty, and other target types go to the base
 * converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using Prisarix.Reflection;

namespace Prisarix.Acad;

public class AcadObjectTypeConverter : TypeConverter
{
	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		IAcadObject acadObj = value as IAcadObject;

		if (acadObj == null)
		{
			ObjectTypeDescriptor ot = value as ObjectTypeDescriptor;
			if (ot != null && ot.ItemObject != null)
			{
				acadObj = ot.ItemObject.Object as IAcadObject;
			}
		}

		if (destinationType == typeof(string))
		{
			return acadObj == null ? string.Empty : acadObj.ToString();
		}

		return base.ConvertTo(context, culture, value, destinationType);
	}
}
