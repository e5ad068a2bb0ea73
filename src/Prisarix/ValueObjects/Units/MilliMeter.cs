/*
 * Read-only millimeter value that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct MilliMeter
    {
        internal MilliMeter(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
