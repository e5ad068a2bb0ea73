/*
 * Converts trace heights for a property grid that has an extra automatic entry standing for null.
 * A null value is shown as the localized Auto text, and that text is parsed back to null. Any
 * other string is converted by the base class.
 */
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Prisarix.Kit;

namespace Prisarix.SCS
{
    internal sealed class CanalToTraceHeightValuesProvider : ValueListConverterNonExclusive<object, double?>
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            if (value == null)
            {
                return WireCommonLocalizationDictionary.Auto.GetLocalizedString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Input that is not a string is returned unchanged.
            if (!(value is string customValue))
            {
                return value;
            }

            if (customValue == WireCommonLocalizationDictionary.Auto.GetLocalizedString())
            {
                return null;
            }
            return base.ConvertFrom(context, culture, value);
        }

        protected override List<double?> GetValues(object objects)
        {
            // Null goes first, so the Auto entry heads the list ahead of the known heights.
            var result = new List<double?> { null };
            result.AddRange(HeightHelper.HeightList.Select(height => (double?)height));
            return result;
        }
    }
}
