/*
 * Read-only centimeter value created inside this assembly, with zero as the default.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct CentiMeter
    {
        internal CentiMeter(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
