/*
 * Read-only illuminance in lux that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Lux
    {
        internal Lux(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
