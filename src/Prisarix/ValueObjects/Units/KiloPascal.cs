/*
 * Kilopascal reading, returned for example by Pressure.GetValueInkPa.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct KiloPascal
    {
        internal KiloPascal(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
