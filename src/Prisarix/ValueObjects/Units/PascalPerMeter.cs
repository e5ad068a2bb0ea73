/*
 * Pascals-per-meter reading, returned for example by PressurePerUnit.GetValueInPaPerM.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct PascalPerMeter
    {
        internal PascalPerMeter(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
