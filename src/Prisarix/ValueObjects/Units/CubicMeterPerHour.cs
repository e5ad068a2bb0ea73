/*
 * Read-only flow rate in cubic meters per hour, constructed only inside this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct CubicMeterPerHour
    {
        internal CubicMeterPerHour(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
