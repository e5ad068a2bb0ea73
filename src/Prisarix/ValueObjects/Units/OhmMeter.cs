/*
 * Ohm-meter reading, returned for example by Resistivity.GetValueInOhmMeters.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct OhmMeter
    {
        internal OhmMeter(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
