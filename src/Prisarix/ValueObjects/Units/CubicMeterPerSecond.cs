/*
 * Read-only flow rate in cubic meters per second, constructed only inside this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct CubicMeterPerSecond
    {
        internal CubicMeterPerSecond(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
