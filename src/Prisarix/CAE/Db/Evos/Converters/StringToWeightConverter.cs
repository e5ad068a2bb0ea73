/*
 * Parses a kilogram string into a Weight. It returns false for null, empty or unparsable text and
 * for any value that Weight.TryCreate rejects.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Prisarix.CAE.Db.Evos.Converters;

public static class StringToWeightConverter
{
    public static bool TryConvertFromKilogram(
        string? propertyValue,
        out Weight weight)
    {
        weight = null;

        if (string.IsNullOrEmpty(propertyValue) || !DoubleParser.TryParse(propertyValue, out var kilograms))
        {
            return false;
        }

        var specialWeightInKg = ValueObjectsAccess.Kilogram.FromKilogram(kilograms);

        // A value below the kilogram amount of Weight.MinValue is replaced by Weight.MinValue and
        // reported as success, so it never reaches TryCreate.
        if (specialWeightInKg.LessThan(Weight.MinValue.Kilogram, Kilogram.Zero))
        {
             weight = Weight.MinValue;
            return true;
        }

        if (!Weight.TryCreate(specialWeightInKg, out var evosWeightInKg))
        {
            return false;
        }

        weight = evosWeightInKg;
        return true;
    }
}
