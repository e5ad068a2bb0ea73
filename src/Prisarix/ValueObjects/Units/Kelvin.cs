/*
 * Read-only temperature in kelvin that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Kelvin
    {
        internal Kelvin(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
