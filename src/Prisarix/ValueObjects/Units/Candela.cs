/*
 * Read-only candela value, built by this assembly's internal constructor.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Candela
    {
        internal Candela(double value) => Value = value;

        public double Value { get; }
    }
}
