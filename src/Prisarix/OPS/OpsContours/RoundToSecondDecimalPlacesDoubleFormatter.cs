using System;
using System.Globalization;
using Prisarix.Kit.Reflection;

namespace Prisarix.OPS.OpsContours;

/// <summary>
/// Property grid mask for calculated values (areas, levels): a double is shown rounded to two decimal
/// places; any other value is shown as it is.
/// </summary>
public sealed class RoundToSecondDecimalPlacesDoubleFormatter : IPropertyMaskProvider
{
    public object Format(object originalValue) =>
        originalValue is double value
            ? Math.Round(value, 2, MidpointRounding.AwayFromZero).ToString("0.##", CultureInfo.CurrentCulture)
            : originalValue;
}
