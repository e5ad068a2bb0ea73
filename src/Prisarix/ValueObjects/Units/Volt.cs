/*
 * Read-only voltage in volts that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Volt
    {
        internal Volt(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
