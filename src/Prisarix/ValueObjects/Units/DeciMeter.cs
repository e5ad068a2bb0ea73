/*
 * Read-only decimeter value created inside this assembly, with zero as the default.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct DeciMeter
    {
        internal DeciMeter(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
