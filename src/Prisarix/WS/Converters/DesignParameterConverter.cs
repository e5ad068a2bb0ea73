/*
 * Lets a property grid accept typed text for a design parameter. The text is parsed as a double
 * and, when the parameter takes a user value, stored as its UserValue. The same parameter object
 * is then returned.
 */
using System.ComponentModel;
using System.Globalization;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Reflection;

namespace Prisarix.WS.Converters
{
    public class DesignParameterConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string stringValue = value as string;
            if (stringValue != null)
            {
                // The property's current value is an ObjectTypeDescriptor that wraps the
                // parameter; it is read through the owner's ItemObject.
                var owner = context.Instance as ObjectTypeDescriptor;
                var obj = (ObjectTypeDescriptor)context.PropertyDescriptor.GetValue(owner.ItemObject);
                if (obj != null)
                {
                    var parameter = obj.ItemObject.Object as DesignParameter;
                    // Text that does not parse, or a parameter with IsUserValue false, leaves the
                    // parameter unchanged, but it is still returned. For example, "2.5" on a
                    // user-value parameter sets UserValue to 2.5.
                    if (DoubleParser.TryParse(stringValue, out double userValue)
                    && parameter.IsUserValue)
                    {
                        parameter.UserValue = userValue;
                    }
                    return parameter;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
