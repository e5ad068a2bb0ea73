/*
 * Turns a millimetre count into a Length by passing it through Meter.FromMillimeter and then
 * Length.TryCreate. When creation fails, it returns false and leaves the length null.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.CAE.Db.Evos.Converters;

internal static class DoubleToLengthConverter
{
    public static bool TryConvertFromMillimeter(double value, [MaybeNullWhen(false)] out Length length)
    {
        length = null;

        var meters = ValueObjectsAccess.Meter.FromMillimeter(value);

        if (!Length.TryCreate(meters, out var evosLength))
        {
            return false;
        }

        length = evosLength;
        return true;
    }
}
