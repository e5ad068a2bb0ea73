using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Shows a catalogue fixture in the property grid by its short name (its code where it has one);
    /// no fixture shows as an empty text. The fixture itself is chosen with the property's editor.
    /// </summary>
    public sealed class FixtureToShortNameConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return value is DbFixture fixture ? fixture.CodeOrShortName ?? string.Empty : string.Empty;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
